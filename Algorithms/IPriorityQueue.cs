/*
 * Generic priority queue contract; Push returns an int and Update takes an int.
 */
namespace Algorithms;

[Author("Doe, Jane")]
public interface IPriorityQueue<T>
{
	int Push(T item);

	T Pop();

	T Peek();

	void Update(int i);
}
