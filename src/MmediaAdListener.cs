using UnityEngine;


/// <summary>
/// Logs every banner, interstitial and prestitial callback from MmediaAdAgent; none of the handlers
/// change game state.
/// </summary>
public class MmediaAdListener : Singleton<MmediaAdListener> {

	/// <summary>
	/// Never changed in this class, so every callback below logs.
	/// </summary>
	private bool enableLogging = true;

	// Use this for initialization
	void Awake () {
	}

	/// <summary>
	/// Each call adds another copy of every handler, so one event would then log twice; pair each
	/// Enable with one Disable.
	/// </summary>
	public void Enable() {
		// Keep these subscriptions matched one for one with Disable, or a handler stays attached
		// after Disable.
		MmediaAdAgent.OnReceiveAd += new MmediaAdAgent.OnReceiveAd_Delegate(OnReceiveAd);
		MmediaAdAgent.OnFailedToReceiveAd += new MmediaAdAgent.OnFailedToReceiveAd_Delegate(OnFailedToReceiveAd);
		MmediaAdAgent.OnPresentScreen += new MmediaAdAgent.OnPresentScreen_Delegate(OnPresentScreen);
		MmediaAdAgent.OnDismissScreen += new MmediaAdAgent.OnDismissScreen_Delegate(OnDismissScreen);
		MmediaAdAgent.OnLeaveApplication += new MmediaAdAgent.OnLeaveApplication_Delegate(OnLeaveApplication);
		
		// For interstitial ad.
		MmediaAdAgent.OnReceiveAdInterstitial += new MmediaAdAgent.OnReceiveAdInterstitial_Delegate(OnReceiveAdInterstitial);
		MmediaAdAgent.OnFailedToReceiveAdInterstitial += new MmediaAdAgent.OnFailedToReceiveAdInterstitial_Delegate(OnFailedToReceiveAdInterstitial);
		MmediaAdAgent.OnPresentScreenInterstitial += new MmediaAdAgent.OnPresentScreenInterstitial_Delegate(OnPresentScreenInterstitial);
		MmediaAdAgent.OnDismissScreenInterstitial += new MmediaAdAgent.OnDismissScreenInterstitial_Delegate(OnDismissScreenInterstitial);
		MmediaAdAgent.OnLeaveApplicationInterstitial += new MmediaAdAgent.OnLeaveApplicationInterstitial_Delegate(OnLeaveApplicationInterstitial);

		// For pre interstitial ad.
		MmediaAdAgent.OnReceiveAdPrestitial += new MmediaAdAgent.OnReceiveAdPrestitial_Delegate(OnReceiveAdPrestitial);
		MmediaAdAgent.OnFailedToReceiveAdPrestitial += new MmediaAdAgent.OnFailedToReceiveAdPrestitial_Delegate(OnFailedToReceiveAdPrestitial);
		MmediaAdAgent.OnPresentScreenPrestitial += new MmediaAdAgent.OnPresentScreenPrestitial_Delegate(OnPresentScreenPrestitial);
		MmediaAdAgent.OnDismissScreenPrestitial += new MmediaAdAgent.OnDismissScreenPrestitial_Delegate(OnDismissScreenPrestitial);
		MmediaAdAgent.OnLeaveApplicationPrestitial += new MmediaAdAgent.OnLeaveApplicationPrestitial_Delegate(OnLeaveApplicationPrestitial);

		MmediaAdAgent.OnAdShown += new MmediaAdAgent.OnAdShown_Delegate(OnAdShown);
		MmediaAdAgent.OnAdHidden += new MmediaAdAgent.OnAdHidden_Delegate(OnAdHidden);
	}
	
	/// <summary>
	/// A new delegate over the same method and target compares equal, so each -= removes the one
	/// added in Enable. Removing a handler that is not attached does nothing.
	/// </summary>
	public void Disable() {
		MmediaAdAgent.OnReceiveAd -= new MmediaAdAgent.OnReceiveAd_Delegate(OnReceiveAd);
		MmediaAdAgent.OnFailedToReceiveAd -= new MmediaAdAgent.OnFailedToReceiveAd_Delegate(OnFailedToReceiveAd);
		MmediaAdAgent.OnPresentScreen -= new MmediaAdAgent.OnPresentScreen_Delegate(OnPresentScreen);
		MmediaAdAgent.OnDismissScreen -= new MmediaAdAgent.OnDismissScreen_Delegate(OnDismissScreen);
		MmediaAdAgent.OnLeaveApplication -= new MmediaAdAgent.OnLeaveApplication_Delegate(OnLeaveApplication);
		
		// For interstitial ad.
		MmediaAdAgent.OnReceiveAdInterstitial -= new MmediaAdAgent.OnReceiveAdInterstitial_Delegate(OnReceiveAdInterstitial);
		MmediaAdAgent.OnFailedToReceiveAdInterstitial -= new MmediaAdAgent.OnFailedToReceiveAdInterstitial_Delegate(OnFailedToReceiveAdInterstitial);
		MmediaAdAgent.OnPresentScreenInterstitial -= new MmediaAdAgent.OnPresentScreenInterstitial_Delegate(OnPresentScreenInterstitial);
		MmediaAdAgent.OnDismissScreenInterstitial -= new MmediaAdAgent.OnDismissScreenInterstitial_Delegate(OnDismissScreenInterstitial);
		MmediaAdAgent.OnLeaveApplicationInterstitial -= new MmediaAdAgent.OnLeaveApplicationInterstitial_Delegate(OnLeaveApplicationInterstitial);

		// For pre interstitial ad.
		MmediaAdAgent.OnReceiveAdPrestitial -= new MmediaAdAgent.OnReceiveAdPrestitial_Delegate(OnReceiveAdPrestitial);
		MmediaAdAgent.OnFailedToReceiveAdPrestitial -= new MmediaAdAgent.OnFailedToReceiveAdPrestitial_Delegate(OnFailedToReceiveAdPrestitial);
		MmediaAdAgent.OnPresentScreenPrestitial -= new MmediaAdAgent.OnPresentScreenPrestitial_Delegate(OnPresentScreenPrestitial);
		MmediaAdAgent.OnDismissScreenPrestitial -= new MmediaAdAgent.OnDismissScreenPrestitial_Delegate(OnDismissScreenPrestitial);
		MmediaAdAgent.OnLeaveApplicationPrestitial -= new MmediaAdAgent.OnLeaveApplicationPrestitial_Delegate(OnLeaveApplicationPrestitial);
		
		MmediaAdAgent.OnAdShown -= new MmediaAdAgent.OnAdShown_Delegate(OnAdShown);
		MmediaAdAgent.OnAdHidden -= new MmediaAdAgent.OnAdHidden_Delegate(OnAdHidden);
	}

	
	/// Called when banner ad is successfully received.
	private void OnReceiveAd()
	{
		if (enableLogging) {
			// GetType gives the runtime type, so a subclass would log under its own name.
			Debug.Log (this.GetType () + " <<<<<<<<-- OnReceiveAd() callback Received.");
		}
	}
	
	/// Called when banner ad is not received. Mostly due to no fill. Can also refer to console log for error details.
	/// err - The error message.
	private void OnFailedToReceiveAd(string err)
	{
		if (enableLogging) {
			// The error text is appended as received; a null err adds nothing, since string
			// concatenation treats null as empty.
			Debug.Log (this.GetType () + " <<<<<<<<-- OnFailedToReceiveAd() callback Received.\n\n######### !!! Error returned from mmedia server: [ " + err + " ] !!! #########\n\n");
		}
	}

	/// Called when banner ad is about to display full-screen modal (usually upon clicked). 
	/// This is the best place to pause your game.
	private void OnPresentScreen()
	{
		// Logging only; OGMmediaAdSample sets its pause flag from OnLeaveApplication and
		// OnDismissScreen rather than here.
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnPresentScreen() callback Received.");
		}
	}
	
	/// Called when banner ad is dismissed the user going back to banner ad context.
	private void OnDismissScreen()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnDismissScreen() callback Received.");
		}
	}

	/// Called when banner ad is clicked and the user will leave the application, e.g. When the user goes to App Store.
	private void OnLeaveApplication()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnLeaveApplication() callback Received.");
		}
	}


	/// Called when interstitial ad is successfully received.
	private void OnReceiveAdInterstitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnReceiveAdInterstitial() callback Received.");
		}
	}
	
	/// Called when interstitial ad is not received. Mostly due to no fill. Can also refer to console log for error details.
	/// err - The error message.
	private void OnFailedToReceiveAdInterstitial(string err)
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnFailedToReceiveAdInterstitial() callback Received.\n\n######### !!! Error returned from mmedia server: [ " + err + " ] !!! #########\n\n");
		}
	}

	/// Called when interstitial ad is about to display.
	private void OnPresentScreenInterstitial()
	{
		// OGMmediaAdSample also subscribes to the interstitial present and dismiss events, so each
		// event runs both handlers.
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnPresentScreenInterstitial() callback Received.");
		}
	}
	
	/// Called when interstitial ad is dismissed.
	private void OnDismissScreenInterstitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnDismissScreenInterstitial() callback Received.");
		}
	}
	
	/// Called when interstitial ad is clicked and the user will leave application.
	private void OnLeaveApplicationInterstitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnLeaveApplicationInterstitial() callback Received.");
		}
	}
	
	
	/// Called when pre interstitial ad is successfully received.
	private void OnReceiveAdPrestitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnReceiveAdPrestitial() callback Received.");
		}
	}

	/// Called when pre interstitial ad is not received. Mostly due to no fill. Can also refer to console log for error details.
	/// err - The error message.
	private void OnFailedToReceiveAdPrestitial(string err)
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnFailedToReceiveAdPrestitial() callback Received. Error:\n\n######### !!! Error from mmedia server: [ " + err + " ] !!! #########\n\n");
		}
	}
	
	/// Called when pre interstitial ad is about to display.
	private void OnPresentScreenPrestitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnPresentScreenPrestitial() callback Received.");
		}
	}

	/// Called when prestitial is dismissed.
	private void OnDismissScreenPrestitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnDismissScreenPrestitial() callback Received.");
		}
	}
	
	/// Called when pre interstitial ad is clicked and the user will leave application.
	private void OnLeaveApplicationPrestitial()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnLeaveApplicationPrestitial() callback Received.");
		}
	}



	/// Called when a banner/interstitial/pre-interstitial ad is shown.
	private void OnAdShown()
	{
		// The handler takes no argument, so it cannot tell which ad kind was shown.
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnAdShown() callback Received.");
		}
	}
	
	/// Called when a banner/interstitial/pre-interstitial ad is hidden.
	private void OnAdHidden()
	{
		if (enableLogging) {
			Debug.Log (this.GetType () + " <<<<<<<<-- OnAdHidden() callback Received.");
		}
	}

}
