/*
 * Mutable struct of five public int fields: G, X, Z, PX and PZ.
 */
namespace Algorithms;

public struct PathFinderNode
{
	public int G;

	public int X;

	public int Z;

	public int PX;

	public int PZ;
}
