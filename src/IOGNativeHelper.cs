/// <summary>
/// The native helper service (alerts, store, deep links, share).
/// </summary>
public interface IOGNativeHelper {
	void Init();
}
