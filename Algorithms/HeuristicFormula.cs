/*
 * Lists five heuristic formula choices, numbered from 1 through 5.
 */
namespace Algorithms;

public enum HeuristicFormula
{
	Manhattan = 1,
	MaxDXDY,
	DiagonalShortCut,
	Euclidean,
	EuclideanNoSQR
}
