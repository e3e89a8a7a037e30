/*
 * One looping AudioSource plays BGM, and each SE id gets its own AudioSource; Init adds all of
 * them to this object and must run before any other call. A BGM clip is loaded each time the id
 * changes, while SE clips are loaded once in Init. String ids map to indexes by their position in
 * the two tables, and PlaySE and StopSE ignore an unknown id.
 */
using System;
using UnityEngine;

namespace Dortefen.PageFlow {
	// Plays BGM and SEs by id; an id's int is its index in the tables ("Sound/BGM/" / "Sound/SE/" + id).
	public class SoundManager : MonoBehaviour {
		private static SoundManager instance;

		public static SoundManager Instance {
			get {
				if(instance == null) {
					instance = (SoundManager)FindObjectOfType(typeof(SoundManager));
				}
				return instance;
			}
		}

		private static readonly string[] bgmIds = {
			"bg_maintheme_story", "bg_maintheme_story2", "bg_maintheme_toku", "bg_maintheme_hori",
			"bg_endingteme", "bg_endingteme2", "bg_butukoreteme"
		};
		private static readonly string[] seIds = {
			"se_cancel", "se_clear", "se_decide", "se_moji", "se_select", "se_shake", "se_toku_catch_jika",
			"se_toku_catch_yuka", "se_toku_touch", "se_close", "se_open", "se_slash1", "se_slash2", "se_lottoku",
			"se_eye", "se_ittounyuukon", "se_kaihou_word_1", "se_kaihou", "se_nyukon", "se_word", "se_kaifuku",
			"se_kaihou_hikari", "se_put", "jg_soukai", "jg_get"
		};

		private AudioSource bgmSource;
		private AudioSource[] seSources;
		private string playingBgm;

		public void Init(){
			bgmSource = gameObject.AddComponent<AudioSource>();
			bgmSource.loop = true;
			// Because each SE has its own source, different SEs can overlap, while playing the
			// same SE again restarts it.
			seSources = new AudioSource[seIds.Length];
			for(int i = 0; i < seIds.Length; i++) {
				seSources[i] = gameObject.AddComponent<AudioSource>();
				seSources[i].clip = Resources.Load<AudioClip>("Sound/SE/" + seIds[i]);
			}
		}

		// The same id goes on playing; another id replaces it.
		public void PlayBGM(string id){
			// Calling again with the id already playing does nothing, so the track is not
			// restarted.
			if(id == playingBgm) {
				return;
			}
			bgmSource.Stop();
			bgmSource.clip = Resources.Load<AudioClip>("Sound/BGM/" + id);
			bgmSource.Play();
			playingBgm = id;
		}

		public void StopBGM(){
			bgmSource.Stop();
			playingBgm = null;
		}

		public int GetPlayingBGMID(){
			// Returns -1 when nothing is playing or the id is not in bgmIds; "bg_endingteme", for
			// example, gives 4.
			return ConvertStringBgmIdToInt(playingBgm);
		}

		public int ConvertStringBgmIdToInt(string id){
			return Array.IndexOf(bgmIds, id);
		}

		public void PlaySE(string id){
			int i = ConvertStringSEIdToInt(id);
			if(i >= 0) {
				seSources[i].Play();
			}
		}

		public void StopSE(string id){
			int i = ConvertStringSEIdToInt(id);
			if(i >= 0) {
				seSources[i].Stop();
			}
		}

		public bool IsPlayingSE(int id){
			// A negative id gives false instead of being used as an index.
			return id >= 0 && seSources[id].isPlaying;
		}

		public int ConvertStringSEIdToInt(string id){
			return Array.IndexOf(seIds, id);
		}

		public void SetVolumeBGM(float volume){
			bgmSource.volume = volume;
		}

		public void SetVolumeSE(float volume){
			foreach(AudioSource source in seSources) {
				source.volume = volume;
			}
		}
	}
}
