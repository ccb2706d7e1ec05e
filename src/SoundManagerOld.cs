/*
 * Provides a single persistent sound player that plays music clips and one-shot effects through
 * the AudioSource on its own GameObject. Awake keeps the first instance across scene loads,
 * destroys later ones, and loads the on/off flag from PlayerPrefs, defaulting to on. Music is
 * swapped by replacing the source's clip, so effects played with PlayOneShot share that source
 * with the music.
 */
using UnityEngine;
using System.Collections;

public class SoundManagerOld : MonoBehaviour
{  
    public  AudioClip mainMenuMusic;
    public  AudioClip brickTownGamePlayMusic;
    public  AudioClip woodvaleGamePlayMusic;
    public  AudioClip girderVilleGamePlayMusic;
    public  AudioClip metropolisTownGamePlayMusic;
    public  AudioClip levelCompleteEffect;
    public  AudioClip levelFailEffect;
    public  AudioClip buttonEffect;
    public  AudioClip dynamiteSingle;
    public  AudioClip dynamiteDouble;
    public  AudioClip c4;
    public  AudioClip thermite;
    public  AudioClip moab;
    public  AudioClip antimatter;
    public  AudioClip brickFallingEffect;
    public  AudioClip woodFallingEffect;
    public  AudioClip girderFallingEffect;
    public  AudioClip steelFallingEffect;
    public  bool isSoundOn;
	private static SoundManagerOld instance;
	public static SoundManagerOld Instance
	{
	get {return instance;}	
	}
    
		void Awake()
		{
			// Later copies destroy themselves before they touch instance or the stored setting.
			if(instance!=null)
			{
				Destroy(this.gameObject);
				return;
			}
			instance= this;	
			DontDestroyOnLoad(this.gameObject);
			if(!PlayerPrefs.HasKey("IsSoundOnForSlot"))
			{
			PlayerPrefs.SetInt("IsSoundOnForSlot" , 1);
			}
			isSoundOn= PlayerPrefs.GetInt("IsSoundOnForSlot")==1;
		}
    	public void PlayMainMenuMusic()
    	{
    	playMusic(mainMenuMusic);
    	}
    	public void PlayGameMusic()
    	{
    	}
    	public void stopBackGroundMusic()
    	{
		if(isSoundOn)
		{
			gameObject.GetComponent<AudioSource>().Stop();
		}
		}
    	void playMusic(AudioClip musicClip)
    	{ 
    			if(isSoundOn)
    			{
    				// Asking for the clip that is already playing leaves it running instead of
    				// restarting it.
    				if(gameObject.GetComponent<AudioSource>().clip==musicClip && gameObject.GetComponent<AudioSource>().isPlaying )return;
    				stopBackGroundMusic();
    				gameObject.GetComponent<AudioSource>().clip=musicClip;
    				gameObject.GetComponent<AudioSource>().loop=true;
					gameObject.GetComponent<AudioSource>().Play();
    			}
    			
    	}
    	/// <summary>
    	/// Stores the new flag as 1 or 0. Turning sound on restarts the main menu music, and
    	/// turning it off stops the source directly.
    	/// </summary>
    	public void setSoundPlay(bool value)
    	{
    	isSoundOn=value;
			if(!isSoundOn )
    			{
    			gameObject.GetComponent<AudioSource>().Stop();	
    			}
    			else
    			{
				PlayMainMenuMusic();
    			}
    		PlayerPrefs.SetInt("IsSoundOnForSlot",isSoundOn?1:0);
    	}
    	
    	public void PlayLevelCompleteSound()
    	{
    			if(isSoundOn)
    			{
    			gameObject.GetComponent<AudioSource>().PlayOneShot(levelCompleteEffect);
				}
		}
		
		public void PlayLevelFailSound()
    	{
    			if(isSoundOn)
    			{
    			gameObject.GetComponent<AudioSource>().PlayOneShot(levelFailEffect);
				}
    	}
    	
    	public void PlayButtonEffect(AudioClip effect)
    	{
    	if(isSoundOn)
    			{ 
    			// A null or destroyed clip falls back to buttonEffect.
    			if(!effect)
    			{
    			effect=buttonEffect;
    			}
    			gameObject.GetComponent<AudioSource>().PlayOneShot(effect);
				}
    	}
    	
		/// <summary>
		/// Plays the clip, waits for its length, then starts itself again, so it repeats until the
		/// coroutines are stopped. With sound off it keeps waiting without playing.
		/// </summary>
		IEnumerator playShot(AudioClip effect)
    	{
    	if(isSoundOn)
    			{ 
    			gameObject.GetComponent<AudioSource>().PlayOneShot(effect);
				}
				yield return new WaitForSeconds(effect.length);
				
				StartCoroutine(playShot(effect));
    	}
}
