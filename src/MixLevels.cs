/*
 * Links two UI sliders to the exposed "MusicVol" and "SfxVol" parameters of an AudioMixer. Start
 * copies the mixer's current values onto the sliders, and SetMusicLvl and SetSfxLvl write a given
 * level to the mixer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class MixLevels : MonoBehaviour {
	public AudioMixer masterMixer;
	[SerializeField] private Slider musicSlider, sfxSlider;
	private float musicValue, sfxValue;

	private void Start() {
		GetMusicLevel();
		GetSFXLevel();
		musicSlider.value = musicValue;
		sfxSlider.value = sfxValue;
	}

	public void Mute(){
		// -80 is the bottom of the mixer's decibel range, which silences the group.
		masterMixer.SetFloat("SfxVol", -80f);
		musicSlider.value = -80f;

		masterMixer.SetFloat("MusicVol", -80f);
		sfxSlider.value = -80f;
	}

	public void UnMute(){
		masterMixer.SetFloat("SfxVol", 20f);
		musicSlider.value = 20f;

		masterMixer.SetFloat("MusicVol", 20f);
		sfxSlider.value = 20f;
	}

	public void SetSfxLvl (float sfxLvl){
		masterMixer.SetFloat("SfxVol", sfxLvl);
	}

	public void SetMusicLvl (float musicLvl){
		masterMixer.SetFloat("MusicVol", musicLvl);
	}

	public float GetMusicLevel(){
		// GetFloat returns false if the parameter isn't exposed on the mixer, and the getter then
		// reports 0.
		if(masterMixer.GetFloat("MusicVol", out musicValue)){
			return musicValue;
		}
		else{
			return 0f;
		}
	}

	public float GetSFXLevel(){
		if(masterMixer.GetFloat("SfxVol", out sfxValue)){
			return sfxValue;
		}
		else{
			return 0f;
		}
	}
}
