/// <summary>
/// Renderer contract with two entry points that each take a RenderParam.
/// </summary>
public interface IRenderer
{
	void RenderToRenderCam(RenderParam p);

	void Draw(RenderParam p);
}
