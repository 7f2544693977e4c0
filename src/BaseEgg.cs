/*
 * Physics egg whose collisions end a run or make bump effects. OnInstantiate must run first: it
 * creates the shared cracked-egg object, marks the egg alive, freezes its body as kinematic and
 * moves it to its start point. OnGameStart then hands it to physics. A hit on a
 * "spinnycar-platform" object cracks it. It plays a crack sound, swaps in the cracked egg, spawns
 * particles and schedules a screenshot and the results scene. Other hits fast enough give a
 * throttled bump sound and particles.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class BaseEgg : MonoBehaviour
{
    /*******************************************
     * PROPERTIES
     *******************************************/
    public bool IsAlive { get; private set; }
    /// <summary>
    /// Cached in Awake; kept kinematic from OnInstantiate until OnGameStart, so gravity and
    /// collisions don't move the egg before play starts.
    /// </summary>
    public Rigidbody2D MyRigidbody2D { get; private set; }
    /// <summary>
    /// Fetched without RequireComponent, so OnInstantiate's ApplySkin call needs a SpriteSwapper on
    /// the same object.
    /// </summary>
    public SpriteSwapper MySpriteSwapper { get; private set; }

    /*******************************************
     * LEVEL DESIGN
     *******************************************/
    public Sprite m_eggCrackTopSprite; // If null, will use default sprite.
    public Sprite m_eggCrackBottomSprite; // If null, will use default sprite.
    /// <summary>
    /// Cloned by OnInstantiate; its crack clips are also read at crack time, with SpinnyCar's clips
    /// used when the array is null or empty.
    /// </summary>
    public EggCrack m_eggCrackPrefab;
    public Vector3 m_startPosition = new Vector3(33, -1.636f);

    /*******************************************
     * VARIABLES
     *******************************************/
    protected static GameObject m_crackedEgg = null;
    /// <summary>
    /// Cleared after a bump and set back 0.15 s later, so bumps make at most one sound and particle
    /// burst per 0.15 s.
    /// </summary>
    protected bool isAllowBumpSfx = true;

    #region Collision Event Handler
    /*******************************************
     * COLLISION EVENT HANDLER
     *******************************************/
    public virtual void OnCollisionEnter2D(Collision2D col)
    {
        // Only this tag cracks the egg; both branches first return if the egg is already dead.
        // Random.Range with int bounds excludes the upper one, so clip indices stay in range.
        if (col.gameObject.tag == "spinnycar-platform")
        {
            // Check if still alive.
            if (!IsAlive)
                return;

            // Sound
            if (m_eggCrackPrefab.m_eggCrackSfx != null && m_eggCrackPrefab.m_eggCrackSfx.Length > 0)
                Singleton<OAudioMgr>.Instance.PlaySFX(m_eggCrackPrefab.m_eggCrackSfx[Random.Range(0, m_eggCrackPrefab.m_eggCrackSfx.Length)], false);
            else
                Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxEggCrack[Random.Range(0, SpinnyCar.Instance.m_sfxEggCrack.Length)], false);
            
            // Flag as dead.
            IsAlive = false;
            
            // Activate crack prefab.
            m_crackedEgg.transform.position = gameObject.transform.position;
            // IsAlive is cleared before this, so more contacts in the same frame or later ones
            // return early instead of cracking twice.
            m_crackedEgg.SetActive(true);
            
			// One pooled break particle per contact point, placed at that point.
			foreach (ContactPoint2D cp in col.contacts) {
                var particle = SpinnyCar.Instance.m_poolEggBreakParticle.GetInstance();
                particle.transform.position = cp.point;
                particle.SetActive(true);
            }
            
            // Deactivate the egg.
            gameObject.SetActive(false);

            // Wait then take screenshot and end game
            float delayTime = Random.Range(0.1f, 0.25f);
            // The screenshot at 0.15 s comes after the egg is hidden and the crack is shown; the
            // run ends at 1.75 s.
            LeanTween.delayedCall(0.15f, (obj) => {
                SpinnyCar.Instance.TakeScreenshot();
            });
            LeanTween.delayedCall(1.75f, (obj) => {
                OG.EngineDmz.GameScene_OnGameEnd();
                Singleton<SceneMgr>.Instance.ShowSceneSolo<ResultsScene>();
            });
        }
        else
        {
            // Check if still alive.
            if(!IsAlive)
                return;

            // Not enough velocity or bump sfx is not allowed.
            if (col.relativeVelocity.magnitude < 1.5f || !isAllowBumpSfx)
                return;

            // Sound
            Singleton<OAudioMgr>.Instance.PlaySFX(SpinnyCar.Instance.m_sfxEggBump, 1f, 1f, false);

			// As with a crack, one pooled bump particle per contact point.
			foreach (ContactPoint2D cp in col.contacts) {
                var particle = SpinnyCar.Instance.m_poolEggBumpParticle.GetInstance();
                particle.transform.position = cp.point;
                particle.SetActive(true);
            }

            isAllowBumpSfx = false;
            LeanTween.delayedCall(0.15f, (obj) => {
                isAllowBumpSfx = true;
            });
        }
    }
    #endregion

    #region Unity Life Cycle
    /*******************************************
     * UNITY'S LIFE CYCLE
     *******************************************/
    public virtual void Awake()
    {
        MyRigidbody2D = GetComponent<Rigidbody2D>();
        MySpriteSwapper = GetComponent<SpriteSwapper>();
    }
    #endregion
    
    #region Public Methods
    /*******************************************
     * PUBLIC API
     *******************************************/
    public virtual void OnInstantiate()
    {
        // Destroy the main one.
        if (m_crackedEgg)
            Destroy(m_crackedEgg);
        
        // Instantiate eggcrack
        m_crackedEgg = (GameObject)GameObject.Instantiate(m_eggCrackPrefab.gameObject);
        
        // Set Sprite
        EggCrack p = m_crackedEgg.GetComponent<EggCrack>();
        if (m_eggCrackTopSprite != null)
            p.m_eggCrackTop.sprite = m_eggCrackTopSprite;
        if (m_eggCrackBottomSprite != null)
            p.m_eggCrackBottom.sprite = m_eggCrackBottomSprite;

        // Reset for a new run: alive again, so collision handling works, and frozen until
        // OnGameStart.
        IsAlive = true;
        MyRigidbody2D.isKinematic = true;
        gameObject.transform.position = m_startPosition;

        // The egg skin follows the current car theme.
        MySpriteSwapper.ApplySkin(SpinnyCar.Instance.CurrentCarTheme.EggSkin);
    }

    public virtual void OnGameStart() {
        MyRigidbody2D.isKinematic = false;
    }
    #endregion
}
