/*
 * Runs one round. On enable it resets the UI and pans the camera to the egg–car midpoint. Only
 * when that pan ends are the controls, pause button, egg physics and looping engine sound turned
 * on. Each frame, a live egg lets keyboard or touch input drive the car while the camera follows.
 * Once the egg dies, the car stops and the engine sound ends. The camera then makes one pan to the
 * egg. The egg-lock button parents the egg to the car, and while parented it is pinned above the
 * car.
 */
using UnityEngine;

public class IngameScene : BaseScene
{
    #region Properties
    public bool IsIngameAndCanPause
    {
        get
        {
            // The pause button is hidden until the intro pan ends and again once the egg dies, so
            // pausing is possible only during live play.
            return IsViewActive && m_pauseButton.activeInHierarchy;
        }
    }
    #endregion

    #region References
    public GameObject m_tutorial;
    public GameObject m_controls;
    public GameObject m_pauseButton;
    public GameObject m_toggleEggLockButton;
    #endregion

    #region Level Design
    public float m_ingameOrthoSize;
    /// <summary>
    /// Added to the egg–car midpoint: egg x 10, car x 6, offset 2 puts the camera at x 10.
    /// </summary>
    public float m_ingameOffset;
    #endregion

    #region Variables
    private bool m_isFollowPlayer;
    private bool m_isFollowEgg;
    /// <summary>
    /// Pitch follows car speed; dropped when the engine sound stops.
    /// </summary>
    private AudioSource m_engineAudioSrc;

    /// <summary>
    /// Gates HandleControls; false from Reset until the intro pan completes.
    /// </summary>
    private bool m_enableCarControls;
    #endregion

    #region Protected Methods
    override protected void OnViewDisable()
    {
    }

    /// <summary>
    /// Engine hook, then the run reset, then the currency overlay.
    /// </summary>
    override protected void OnViewEnable()
    {
		OG.EngineDmz.GameScene_GameStart ();
	
        Reset();

		Singleton<SceneMgr>.Instance.FindOverlaySceneOfType<CurrencyOverlay>().ShowWithTransition(false, true);
    }
    #endregion

    #region Ingame Methods
    void Reset()
    {
        // Reset Flag
        m_isFollowEgg = false;
        m_isFollowPlayer = false;
        
        // Enable Tutorial Finger
        m_tutorial.SetActive(true);
        m_controls.SetActive(true);
        m_enableCarControls = false;
        m_pauseButton.SetActive(false);
        // The lock button appears only when egg locking is enabled.
        m_toggleEggLockButton.SetActive(SpinnyCar.Instance.EggLockEnable);
        
        // Startup Animations
        foreach (CanvasGroup c in SpinnyCar.Instance.m_ingameTitleCanvasGroups) {
            OAnimation.PlayAnimationsInChildren(c.gameObject, "fadeout");
        }
        
        // A 0.67 s pan from the current camera x to the same target Update follows, so following
        // starts without a jump.
        LeanTween.value(
            gameObject,
            (float val) => { 
                Vector3 pos = SpinnyCar.Instance.m_camera.transform.localPosition;
                pos.x = val;
                SpinnyCar.Instance.m_camera.transform.localPosition = pos;
            },
            SpinnyCar.Instance.m_camera.transform.localPosition.x,
            ((SpinnyCar.Instance.CurrentEgg.transform.position.x+SpinnyCar.Instance.CurrentCar.transform.position.x)*0.5f)+m_ingameOffset,
            0.67f).setEase(LeanTweenType.easeInOutSine).setOnComplete(
                (object obj1) => {
                    m_isFollowPlayer = true;
                    m_enableCarControls = true;
                    m_pauseButton.SetActive(true);
                    // The egg leaves kinematic mode only here, so it stays frozen during the pan.
                    SpinnyCar.Instance.CurrentEgg.OnGameStart();
                    
                    // Engine Sound
					Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxEngine, true);
					// The looping source is fetched so Update can change its pitch.
					m_engineAudioSrc = Singleton<OAudioMgr>.Instance.GetAudioSourceForClip(SpinnyCar.Instance.m_sfxEngine);
                });
    }
    #endregion
    
    #region Unity's Life Cycle Methods
    void Update()
    {
        // Disable Controls when Egg is broken.
        if(!SpinnyCar.Instance.CurrentEgg.IsAlive)
        {
            // While the egg is dead this runs every frame: controls stay hidden, the car is held
            // at Stop and HandleControls is skipped.
            m_controls.SetActive(false);
            m_pauseButton.SetActive(false);
            SpinnyCar.Instance.CurrentCar.CurrentCarMovement = CarMovement.Stop;
        }
        
        // Controls
        else
        {
            HandleControls();
        }
        
        // Stop following player when egg is hit!
        if (m_isFollowPlayer && !SpinnyCar.Instance.CurrentEgg.IsAlive)
        {
            // Clearing the follow flag makes this switch happen once; m_isFollowEgg triggers the
            // single pan below.
            m_isFollowPlayer = false;
            m_isFollowEgg = true;
            // Stop Engine Sound
			Singleton<OAudioMgr>.Instance.Stop(SpinnyCar.Instance.m_sfxEngine);
            m_engineAudioSrc = null;
        }
        
        // Follow player.
        if (m_isFollowPlayer)
        {
            // Midpoint follow as in the intro pan; the engine pitch is car speed divided by 10, so
            // speed 15 gives pitch 1.5.
            Vector3 pos = SpinnyCar.Instance.m_camera.transform.localPosition;
            pos.x = ((SpinnyCar.Instance.CurrentEgg.transform.position.x+SpinnyCar.Instance.CurrentCar.transform.position.x)*0.5f)+m_ingameOffset;
            SpinnyCar.Instance.m_camera.transform.localPosition = pos;
            
            // Update velocity
            if (m_engineAudioSrc != null)
                m_engineAudioSrc.pitch = SpinnyCar.Instance.CurrentCar.GetComponent<Rigidbody2D>().velocity.magnitude/10f;
        }
        
        // Follow Egg
        if (m_isFollowEgg)
        {
            // One 0.33 s pan to the egg's own x with no offset; the flag is cleared at once so
            // only one tween starts.
            LeanTween.value(
                gameObject,
                (float val) => {
                    Vector3 pos = SpinnyCar.Instance.m_camera.transform.localPosition;
                    pos.x = val;
                    SpinnyCar.Instance.m_camera.transform.localPosition = pos;
                },
                SpinnyCar.Instance.m_camera.transform.localPosition.x,
                SpinnyCar.Instance.CurrentEgg.transform.position.x,
                0.33f).setEase(LeanTweenType.easeInOutSine);
            m_isFollowEgg = false;
        }
    }

    private void HandleControls()
    {
        if (!m_enableCarControls)
        {
            return;
        }

        // Control Defaults
        if (Input.GetKey(KeyCode.RightArrow))
        {
            // Keys take priority over touch, and with both arrows held the right arrow wins.
            SpinnyCar.Instance.CurrentCar.CurrentCarMovement = CarMovement.Forward;
        }
        else if(Input.GetKey(KeyCode.LeftArrow))
        {
            SpinnyCar.Instance.CurrentCar.CurrentCarMovement = CarMovement.Backward;
        }

        // Touch on Screen instead? Only Forward or Backward
        else if (Singleton<OInputMgr>.Instance.isTouch() && Singleton<OInputMgr>.Instance.getTouchScreenPos().y < Screen.height * 0.37583625f)
        {
            // Only touches below that fraction of screen height steer: right half forward, left
            // half backward.
            if (Singleton<OInputMgr>.Instance.getTouchScreenPos().x > Screen.width * 0.5f)
            {
                SpinnyCar.Instance.CurrentCar.CurrentCarMovement = CarMovement.Forward;
            }
            else
            {
                SpinnyCar.Instance.CurrentCar.CurrentCarMovement = CarMovement.Backward;
            }
        }

        // No input
        else
        {
            // With no input the car is set to Stop every frame; there is no coasting state.
            SpinnyCar.Instance.CurrentCar.CurrentCarMovement = CarMovement.Stop;
        }

        // Hide tutorial once the car moves.
        if (m_tutorial.activeSelf && SpinnyCar.Instance.CurrentCar.CurrentCarMovement != CarMovement.Stop)
        {
            // The tutorial hides on the first movement and reappears on Reset.
            m_tutorial.SetActive(false);
        }

        // Egg locked to the car stays on top of it.
        var eggParent = SpinnyCar.Instance.CurrentEgg.gameObject.transform.parent;
        var carTransform = SpinnyCar.Instance.CurrentCar.gameObject.transform;

        if (SpinnyCar.Instance.EggLockEnable && eggParent == carTransform)
        {
            // Each frame the egg is pinned 4 units above the car with its motion zeroed, so it
            // starts at rest when detached.
            SpinnyCar.Instance.CurrentEgg.gameObject.transform.position = SpinnyCar.Instance.CurrentCar.gameObject.transform.position + new Vector3 (0, 4, 0);
            SpinnyCar.Instance.CurrentEgg.MyRigidbody2D.velocity = Vector3.zero;
            SpinnyCar.Instance.CurrentEgg.MyRigidbody2D.angularVelocity = 0;
        }
    }
    #endregion

    #region Events
    public void OnPauseButtonClicked()
    {
        Singleton<OGEngineDmz>.Instance.GoToPauseGame();
    }

    public void OnToggleEggLockButtonClicked()
    {
        // Ignored when egg locking is off.
        if (!SpinnyCar.Instance.EggLockEnable)
        {
            return;
        }

        var eggParent = SpinnyCar.Instance.CurrentEgg.gameObject.transform.parent;
        var carTransform = SpinnyCar.Instance.CurrentCar.gameObject.transform;

        // Toggles parenting; the pinning in HandleControls applies only while the egg is the car's
        // child.
        if(eggParent == carTransform)
        {
            // Detach egg
            SpinnyCar.Instance.CurrentEgg.gameObject.transform.parent = null;
        }
        else
        {
            // Set as child of car
            SpinnyCar.Instance.CurrentEgg.gameObject.transform.parent = SpinnyCar.Instance.CurrentCar.gameObject.transform;
        }
    }
    #endregion
}
