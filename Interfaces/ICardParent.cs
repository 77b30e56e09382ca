/// <summary>
/// Contract for a holder of Cards, covering root lookup, card removal and notice of child count
/// changes.
/// </summary>
public interface ICardParent
{
	ICardParent GetRoot();

	void RemoveCard(Card c);

	void OnChildNumChange(Card c);
}
