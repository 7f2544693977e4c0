/// <summary>
/// Told by DoubleCoinsMgr about each change of the double coins power-up.
/// </summary>
public interface IDoubleCoinsEventListener {
	void OnPowerupAcquired();
	void OnPowerupStarted();
	void OnPowerupUpdated();
	void OnPowerupStopped();
}
