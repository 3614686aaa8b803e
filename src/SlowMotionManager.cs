using UnityEngine;
using System.Collections;
using UnityEngine.UI;// for required breather from slow motion

////////////////////////////////////////////////////////////////////
// this script should be added to any slow motion gun
// it gives the gun a slow motion effect to make it more entertaining
// including a draining and refilling breather bar and a slow motion sound
public class SlowMotionManager : MonoBehaviour {
	public Image BreatherBar;
	private Animator _SniperAnimator;
	public float SloMoScale = 1.0f;
    private float SloMoTime = 15.0f; // time in second until the slow motion is over
    private float SloMoRefillTime = 10.0f; // time in second until the slow motion bar is refilled
    private bool SloMo = true;

	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
			
	}

    public void StartSloMo()
    {
		if (this._SniperAnimator == null) {
			this ._SniperAnimator = SingeltonBase<GameManager>.Instance.fpsController.GetComponent<GunHanddle>()
				.CurrentGun.GetComponent<Animator>();
		}
		
		// Keeps the gun animation at real-time speed while timeScale is 0.1.
		this._SniperAnimator.updateMode = AnimatorUpdateMode.UnscaledTime; //only unscaled time
		
	    if (SloMo)
        {
            // Blocks further starts until RefillSloMo finishes and calls AllowSloMo.
            BlockSloMo();
            Time.timeScale = 0.1f;
            // Offsets the slowed deltaTime during the drain: 0.1 x 15 drains about 1.5 units per
            // real second, so the 15-unit bar empties in about 10 real seconds.
            SloMoScale = 15.0f;
			
			if( Sniper3DTutorialPreferenceManager.GetHasBeenThroughGamePlayTutorial3() )
            	StartCoroutine("ConsumeSloMo");
			else
			{
				if( SoundManager.GetInstance() )
				{
					SoundManager.GetInstance().SlowMo.pitch = .3f;
					SoundManager.GetInstance().Play(SoundManager.Sound.SLOWMO);
				}
				// Invoke counts scaled time, so at timeScale 0.1 the sound stops after about 20
				// real seconds.
				Invoke("PauseSloMoSound", 2.0f);
			}
        }
    }
	
	void PauseSloMoSound()
	{
		if( SoundManager.GetInstance() )
		{
			SoundManager.GetInstance().StopSound(SoundManager.Sound.SLOWMO);
		}
	}

    IEnumerator ConsumeSloMo()
    {
		
		if( SoundManager.GetInstance() )
		{
			SoundManager.GetInstance().SlowMo.pitch = .3f;
			SoundManager.GetInstance().Play(SoundManager.Sound.SLOWMO);
		}
		
        float timer = SloMoTime;
		
        while (timer > 0.0f)
        {
			if( SoundManager.GetInstance() )
			{
				// Over the full 15-unit drain, pitch rises by 15/40 = 0.375.
				SoundManager.GetInstance().SlowMo.pitch += (Time.deltaTime*SloMoScale)/40;
			}
			
			timer -= Time.deltaTime*SloMoScale;

            BreatherBar.fillAmount = timer / SloMoTime;

            yield return new WaitForEndOfFrame();
        }
        StopSloMo();
    }

    IEnumerator RefillSloMo()
    {
        float timer = 0.0f;
        while (timer < SloMoRefillTime)
        {
            // SloMoScale is back to 1 here, so the bar refills in 10 seconds at normal speed.
            timer += Time.deltaTime*SloMoScale;

            BreatherBar.fillAmount = timer / SloMoRefillTime;

            yield return new WaitForEndOfFrame();
        }
        AllowSloMo();
    }

    public void StopSloMo()
    {
		// Relies on StartSloMo having already set the animator.
		this._SniperAnimator.updateMode = AnimatorUpdateMode.Normal; //back to scaled time updates
		
        Time.timeScale = 1.0f;
        SloMoScale = 1.0f;

        StartCoroutine("RefillSloMo");
    }

    public void BlockSloMo()
    {
        SloMo = false;
    }

    public void AllowSloMo()
    {
        SloMo = true;
    }
	

}
