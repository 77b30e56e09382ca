/*
 * Declares a generic priority queue with push, pop, peek and index-based update.
 */
namespace Dungen {
	#region interface

	public interface IPriorityQueue<T> {
		int Push(T item);
		T Pop();
		T Peek();
		void Update(int i);
	}
	#endregion

}
