/// <summary>
/// The demo game service.
/// </summary>
public interface IOGDemoGame {
	void Init();
}
