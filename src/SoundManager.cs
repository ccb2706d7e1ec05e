/*
 * Plays the game's music and effects through AudioSources assigned in the inspector, and exposes
 * itself through the static instance set in Awake. The on/off choice is stored in PlayerPrefs and
 * checked at the start of every Play method. Each background track starts at volume 0 and fades
 * in, while StopBGSounds fades out every other track that is playing, so switching tracks
 * cross-fades. Per-theme arrays are indexed with GLOBAL.selectedTheme - 1, and the rolling effect
 * lowers the current theme track while it plays.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	
	public AudioSource mainBG;
	public AudioSource selectThemeBG;
	public AudioSource instructionBG;
	public AudioSource doubleUpBG;
	
	public AudioSource ClickButton;
	public AudioSource []bonusSceneBG;
	public AudioSource []gameplaySound;
		public AudioSource []popupSound;
		
		public AudioSource rolling;
		public AudioSource spinButton;
		public AudioSource stopReel;
		public AudioSource flipCard;
		public AudioSource numberOpen;
		
		public bool isSoundOn;
		
		void Awake()
		{
		instance=this;
		// The stored setting is read first, and SetSound then applies it, writing it back and
		// starting or stopping the main music.
		SetSoundStatus();
		SetSound(isSoundOn);
		
		}
		public void SetSound(bool isOn)
		{
			if(isOn)
			{
				isSoundOn=true;
				PlayerPrefs.SetInt("SLOT_GAME_SOUND", 1);
				PlayMainSceneSound();
				
			}
			else
			{
				isSoundOn=false;
				PlayerPrefs.SetInt("SLOT_GAME_SOUND", 0);
				StopBGSounds();
			}
		}
		public void SetSoundStatus()
		{
			// A missing key counts as sound on and is written as 1.
			if(PlayerPrefs.HasKey("SLOT_GAME_SOUND"))
			{
				if(PlayerPrefs.GetInt("SLOT_GAME_SOUND")==1)
				{
					isSoundOn=true;
				}
				else
				{
					isSoundOn=false;
				}
			}
			else
			{
				isSoundOn=true;
				PlayerPrefs.SetInt("SLOT_GAME_SOUND", 1);
			}
		}
		public void PlayMainSceneSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			// Returning when the track is already playing avoids restarting it and fading it in
			// again from zero.
			if(mainBG.isPlaying)
			{
				return;
			}
			// Other tracks fade out in parallel while this one fades in from volume 0.
			StopBGSounds();
			mainBG.Play();
			mainBG.volume=0;
			StartCoroutine(PlaySounds(mainBG,0.5f));
		}
		
		public void PlayThemeSelectionSceneSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			if(selectThemeBG.isPlaying)
			{
				return;
			}
			StopBGSounds();
			selectThemeBG.Play();
			selectThemeBG.volume=0;
			StartCoroutine(PlaySounds(selectThemeBG,0.5f));
		}
		
		public void PlayInstructionSceneSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			if(instructionBG.isPlaying)
			{
				return;
			}
			StopBGSounds();
			instructionBG.Play();
			instructionBG.volume=0;
			StartCoroutine(PlaySounds(instructionBG,0.5f));
		}
		
		public void PlayGamePlaySound()
		{
			if(!isSoundOn)
			{
				return;
			}
			// GLOBAL.selectedTheme is 1-based, so theme 1 uses gameplaySound[0].
			if(gameplaySound[GLOBAL.selectedTheme-1].isPlaying)
			{
				return;
			}
			StopBGSounds();
			gameplaySound[GLOBAL.selectedTheme-1].volume=0;
			gameplaySound[GLOBAL.selectedTheme-1].Play();
			StartCoroutine(PlaySounds(gameplaySound[GLOBAL.selectedTheme-1],0.5f));
		}
		
		public void PlayBonusGamePlaySound()
		{
			if(!isSoundOn)
			{
				return;
			}
			if(bonusSceneBG[GLOBAL.selectedTheme-1].isPlaying)
			{
				return;
			}
			StopBGSounds();
			bonusSceneBG[GLOBAL.selectedTheme-1].Play();
			bonusSceneBG[GLOBAL.selectedTheme-1].volume=0;
			StartCoroutine(PlaySounds(bonusSceneBG[GLOBAL.selectedTheme-1],0.5f));
		}
		
		public void PlayDoubleUpSceneSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			if(doubleUpBG.isPlaying)
			{
				return;
			}
			StopBGSounds();
			doubleUpBG.Play();
			doubleUpBG.volume=0;
			StartCoroutine(PlaySounds(doubleUpBG,0.5f));
		}
		
		void StopBGSounds()
		{
			if(mainBG.isPlaying)
			{
				StartCoroutine(StopSound(mainBG));
			}
			if(instructionBG.isPlaying)
			{
				StartCoroutine(StopSound(instructionBG));
			}
			if(selectThemeBG.isPlaying)
			{
				StartCoroutine(StopSound(selectThemeBG));
			}
			if(doubleUpBG.isPlaying)
			{
				StartCoroutine(StopSound(doubleUpBG));
			}
		
			// One loop covers both per-theme arrays, so gameplaySound needs at least as many
			// entries as bonusSceneBG.
			for(int i=0;i<bonusSceneBG.Length;i++)
			{
				if(bonusSceneBG[i].isPlaying)
				{
					StartCoroutine(StopSound(bonusSceneBG[i]));
				}
				if(gameplaySound[i].isPlaying)
				{
					StartCoroutine(StopSound(gameplaySound[i]));
				}
			}
			
			
		}
		

		IEnumerator StopSound(AudioSource currentSound)
		{
			yield return new WaitForSeconds(0.1f);
			// Lowers the volume by 0.1 every 0.1 s and stops the source once it reaches 0 or less,
			// so a fade from full volume takes about a second.
			if(currentSound.volume>0)
			{
				currentSound.volume-=0.1f;
				StartCoroutine(StopSound(currentSound));
			}
			else
			{
				currentSound.Stop();
			}
			
		}
		
		IEnumerator PlaySounds(AudioSource currentSound,float waitTime)
		{
			yield return new WaitForSeconds(waitTime);
			// After the first wait (0.5 s from the Play methods), the volume rises by 0.1 every
			// 0.15 s while it is below 1. A fade from 0 therefore takes roughly 0.5 + 10 × 0.15 =
			// 2 s.
			if(currentSound.volume<1)
			{
				currentSound.volume+=0.1f;
				StartCoroutine(PlaySounds(currentSound,0.15f));
			}
			
		}
		public void PlayPopupSound(int no)
		{
			if(!isSoundOn)
			{
				return;
			}
			popupSound[no].Play();
		}
		
		public void PlayButtonClickSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			ClickButton.Play();
		}
		
		public void PlaySpinButtonSound()
		{
			if(!isSoundOn)
			{
				return;
			}
					spinButton.Play();
		}
		public void PlayRollingSound()
		{
			//rolling sound
			if(!isSoundOn)
			{
				return;
			}
			PlaySpinButtonSound();
			rolling.volume=100;
			// Lowers the current theme's gameplay track toward about 0.4 while the rolling effect
			// plays; StopRollingSound raises it again.
			StartCoroutine(DecreaseGamePlaySoundVol(gameplaySound[GLOBAL.selectedTheme-1]));
			rolling.Play();
			
		}
		IEnumerator IncreaseGamePlaySoundVol(AudioSource sounds)
		{
			yield return new WaitForSeconds(0.1f);
			// Raises the volume by 0.1 every 0.1 s while it is below 0.9, so it ends near 0.9
			// rather than at full volume.
			if(sounds.volume<0.9f)
			{
				sounds.volume+=0.1f;
				StartCoroutine(IncreaseGamePlaySoundVol(sounds));
			}
		}
		IEnumerator DecreaseGamePlaySoundVol(AudioSource sounds)
		{
			yield return new WaitForSeconds(0.1f);
			if(sounds.volume>0.4f)
			{
				sounds.volume-=0.1f;
				StartCoroutine(DecreaseGamePlaySoundVol(sounds));
			}
		}
		/// <summary>
		/// Has no isSoundOn check, so it restores the theme track volume and stops the rolling
		/// effect whatever the setting.
		/// </summary>
		public void StopRollingSound()
		{
			//rolling sound
			StartCoroutine(IncreaseGamePlaySoundVol(gameplaySound[GLOBAL.selectedTheme-1]));
			rolling.Stop();
			
		}
		public void PlayStopReelSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			stopReel.volume=0.9f;
			stopReel.Play();
		}
		public void PlayFlipCardSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			flipCard.Play();
		}
		public void PlayNumberOpenSound()
		{
			if(!isSoundOn)
			{
				return;
			}
			numberOpen.Play();
		}
	
		
}
