/*
 * Animates a UI Text from its current number to a target, with optional text before and after the
 * number. ChangeNum records start, target and direction and turns on isStartChange; Update then
 * advances tempCurrentValue each frame, either by interpolating over changeTime or by moving speed
 * units per second, and FreshValue writes it through the number format. When the value reaches or
 * passes the target it snaps to it, stops the sound, then invokes and clears EndEvent. Timing can
 * follow real time, so the count runs even when the time scale is zero.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
[RequireComponent(typeof(Text))]
public class TextChangeAnimation : MonoBehaviour {
	public string headStr = string.Empty;
	public string trailStr = string.Empty;
	private Text _text;
	public bool isSpeedIncrease = false;
	AudioSource soundEffect;
	public Text text {
		get {
			if (_text == null) {
				_text = gameObject.GetComponent<Text> ();
			}
			return _text;
		}
	}
	public System.Action EndEvent;
	public string valueStringFormat = "D1";
	bool isInteger = true;
	public float changeTime = 1.0f;
	public float speed = 1f;
	public bool ignoreTimeScale = true;
	public bool isStartChange = false;
	public float targetNum;
	float GetTargetNum () {
		return targetNum - currentNum;
	}
	public string soundName = string.Empty;
	/// <summary>
	/// 添加变化
	/// </summary>
	/// <param name="num">Number.</param>
	public void ChangeNum (float num,System.Action eve = null,bool isspeed = false,float time = -1)
	{

		// Formats containing D or d make each displayed step truncate toward zero.
		isInteger = RequireIntFormat (valueStringFormat);
		// A zero current value is treated as unknown and re-read from the text, so the first call
		// continues from whatever is already shown.
		if (currentNum == 0) {
			currentNum = GetNume ();
		}
		if (currentNum == num) {
			return;
		}
		// A handler equal to the whole current EndEvent list is not appended again.
		if (eve != null && EndEvent != eve) {
			EndEvent += eve;
		}

		if (currentNum < num) {
			upChange = true;
			downChange = false;
		} else {
			upChange = false;
			downChange = true;
		}
		startTime = GetTime ();

		// While a change is running, start and target move from the shown value with a fresh start
		// time; changeTime and the sound stay as they are.
		if (isStartChange) {
			startNum = currentNum;
			targetNum = num;
			return;
		}
		if (time > 0) {
			changeTime = time;
		}



		// MoveTowards needs a non-negative step, otherwise it would move away from the target.
		speed = Mathf.Abs (speed);
		startNum = currentNum;

		tempCurrentValue = startNum;
		targetNum = num;
		isStartChange = true;
		PlaySoundEffect ();
	}

	/// <summary>
	/// EndEvent is cleared after it fires so its handlers run once per change.
	/// </summary>
	private void ResetData () {
		isEnd = false;
		upChange = false;
		downChange = false;
		isStartChange = false;
		StopSoundEffect ();
		if (EndEvent != null) {
			EndEvent ();
		}
		EndEvent = null;
	}

	[HideInInspector]
	public float currentNum;
	[HideInInspector]
	public float tempCurrentValue;
	float startNum;
	bool upChange = false;
	bool downChange = false;
	bool isEnd = false;

	float startTime;

	/// <summary>
	/// 获取当前有变化数值
	/// </summary>
	/// <returns>The nume.</returns>
	public float GetNume () {
		// Strips headStr and trailStr when present and parses the rest, e.g. headStr "$" and text
		// "$120" give 120; unparsable text logs an error and returns 0.
		string CurNum = text.text;
		if (!string.IsNullOrEmpty (headStr)) {
			if (CurNum.StartsWith (headStr)) {
				CurNum = CurNum.Substring (headStr.Length);
			}
		}

		if (!string.IsNullOrEmpty (trailStr)) {
			if (CurNum.EndsWith (trailStr)) {
				CurNum = CurNum.Substring (0, CurNum.Length - trailStr.Length);
			}
		}
		float RealFloat = 0;
		if (float.TryParse (CurNum, out RealFloat)) {
			return RealFloat;

		} else {
			Debug.LogError ("float trypase Error :" + CurNum + " -> format :" + valueStringFormat, gameObject);
		}
		return 0;
	}
	// Use this for initialization
	void Start () {
	}

	[ContextMenu("测试转换")]
	public void TestChange () {
		currentNum = 1;
		FreshText (currentNum);
		ChangeNum (targetNum);
	}


	void Update () {
		if (isStartChange == false) {
			if (soundEffect != null) {
				if (soundEffect.isPlaying) {
					soundEffect.Stop ();
				}
			}
			return;
		} else {
			if (soundEffect != null) {
				if (soundEffect.isPlaying == false) {
					soundEffect.Play ();
				}
			}
		}

		if (isSpeedIncrease == false) {
			TimerChange ();
		} else {
			SpeedDelta ();
		}
	}

	/// <summary>
	/// 差值慢慢改变数值
	/// </summary>
	void SpeedDelta () {
		float deltaTime = GetDeltaTime ();
		tempCurrentValue = Mathf.MoveTowards (tempCurrentValue, targetNum, speed * deltaTime);

		FreshValue ();
	}

	/// <summary>
	/// 定时的改变数值
	/// </summary>
	void TimerChange () {
		float nowTime = GetTime ();

		// Lerp clamps the fraction to 1, e.g. start 0, target 100, changeTime 2 and 1 second
		// elapsed give 50, and the target is reached once changeTime has passed.
		float currentTime = (nowTime - startTime) / changeTime;
		tempCurrentValue = Mathf.Lerp (startNum, targetNum, currentTime);
		FreshValue ();
	}

	[ContextMenu("FreshValue")]
	void FreshValue () {
		if (isInteger) {
			currentNum = (int)tempCurrentValue;
		} else {
			currentNum = tempCurrentValue;
		}
		FreshText (currentNum);


		if (upChange) {
			if (tempCurrentValue >= targetNum) {
				isEnd = true;
			}
		} else {
			if (downChange) {
				if (tempCurrentValue <= targetNum) {
					isEnd = true;
				}
			}
		}
		// Snapping to targetNum replaces a truncated or overshot last step with the exact target.
		if (isEnd) {
			currentNum = targetNum;
			FreshText (currentNum);
			ResetData ();

		}
	}

	void FreshText (float value) {
		text.text = headStr + ValueToStringWithFormatCheck (value, valueStringFormat) + trailStr;
	}

	/// <summary>
	/// 检查数值是否需要按照整数的形式计算
	/// </summary>
	/// <param name="value">Value.</param>
	/// <param name="valueFormat">表达式</param>
	public static string ValueToStringWithFormatCheck (float value, string valueFormat) {
		string realString = string.Empty;
		if (!string.IsNullOrEmpty (valueFormat)) {

			if (RequireIntFormat (valueFormat)) {
				// The value is cast to int first because D formats accept only integers, e.g. 3.7
				// with D1 gives "3".
				realString = ((int)value).ToString (valueFormat);
			} else {
				realString = value.ToString (valueFormat);
			}
		} else {
			realString = value.ToString ();
		}
		return realString;
	}
	public static bool RequireIntFormat (string valueFormat) {
		return valueFormat.Contains ("D") || valueFormat.Contains ("d");
	}
	#region 一些基础功能
	float GetDeltaTime () {
		// Unscaled time keeps the count moving when Time.timeScale is zero.
		return ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
	}
	float GetTime () {
		return ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;
	}


	void StopSoundEffect () {
		
		if (soundName != string.Empty) {
			MasterAudio.StopAllOfSound (soundName);	
		}
		if (soundEffect != null) {
			
			soundEffect.Stop ();
		}
		soundEffect = null;
	}
	void PlaySoundEffect () {
		soundEffect = SoundSetting.PlaySoundWithReturn (soundName, 1);	
	}
	#endregion
}
