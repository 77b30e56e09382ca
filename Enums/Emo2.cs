/// <summary>
/// Twenty-two values numbered 0 to 21; none is zero and hintEvent is 21.
/// </summary>
public enum Emo2
{
	none,
	happy,
	insane,
	poison,
	bleeding,
	blind,
	silence,
	confused,
	fear,
	speeing,
	paralyzed,
	restock,
	blessing,
	fur,
	hint,
	fur2,
	baby,
	brush_hate,
	brush_like,
	brush_like2,
	brush_like3,
	hintEvent
}
