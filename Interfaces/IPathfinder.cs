/// <summary>
/// Pathfinder contract: Init takes a grid, a WeightCell map and a size, and FindPath takes a
/// progress object.
/// </summary>
public interface IPathfinder
{
	void FindPath(PathProgress progress);

	void Init(IPathfindGrid _grid, Algorithms.WeightCell[,] _weightMap, int size);
}
