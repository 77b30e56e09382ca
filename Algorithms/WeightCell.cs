namespace Algorithms;

// A cell of the weight map that IPathfinder is given; nothing here uses its members.
public struct WeightCell
{
}
