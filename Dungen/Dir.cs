/*
 * Four compass directions, in the order north, west, south, east.
 */
namespace Dungen {
	public enum Dir {
		N,
		W,
		S,
		E
	}

}
