/*
 * Types rich text into a UI Text one character at a time, about one visible character per 10 ms,
 * and plays a transmission sound while typing. Setting text resets all progress. Each Update then
 * copies source characters up to the new visible count and tracks open tags on a stack, so the
 * partial string can be closed with matching end tags. A cursor that blinks every half second is
 * appended.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class QuickGuideTextBehaviour : MonoBehaviour {
	const float CHAR_INTERVAL = 0.01f;

	public AudioSource sndTransmission;
	private Stack<string> openTags = new Stack<string>();
	private Text txt;
	private int maxLen;
	private int length;
	private string substring;
	private int subLength;
	private int p0;
	private float lastTime;
	private bool inTag;
	private string _text;

	public string text {
		get {
			return _text;
		}

		set {
			_text = value;
			maxLen = value.Length;
			// Counts only characters outside <...> tags; for "<b>Hi</b>" it returns 2.
			length = MyLength(value);
			subLength = 0;
			p0 = 0;
			txt.text = string.Empty;
			substring = string.Empty;
			openTags.Clear();
			inTag = false;
		}
	}

	int MyLength(string s) {
		int n = s.Length;
		int result = 0;
		bool inTag = false;
		for(int i = 0; i < n; ++i) {
			switch(s[i]) {
			case '<':
				inTag = true;
				break;
			case '>':
				inTag = false;
				break;
			default:
				if(!inTag) ++result;
				break;
			}
		}
		return result;
	}

	// Use this for initialization
	void Start () {
		txt = GetComponent<Text>();
		lastTime = Time.time;
	}

	void OnEnable() {
		lastTime = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if(Time.time - lastTime > CHAR_INTERVAL) {
			bool cursorVisible = ((int)(Time.time * 2f)) % 2 == 0;
			// Catches up after slow frames: 35 ms since the last update advances three characters,
			// capped at the visible total.
			int newSubLength = Mathf.Min(length, subLength + Mathf.FloorToInt((Time.time - lastTime) / CHAR_INTERVAL));
			if(newSubLength < length && !sndTransmission.isPlaying) sndTransmission.Play();
			else if(newSubLength >= length && sndTransmission.isPlaying) sndTransmission.Pause();
			for(; subLength < newSubLength && p0 < maxLen; ++p0) {
				switch(_text[p0]) {
				case '<':
					inTag = true;
					// A closing tag drops the innermost open tag; an opening one records its
					// lowercase name, so "<color=red>" pushes "color".
					if(_text[p0 + 1] == '/') {
						openTags.Pop();
					} else {
						int q0 = p0 + 1;
						while(q0 < maxLen && _text[q0] >= 'a' && _text[q0] <= 'z') ++q0;
						string tag = _text.Substring(p0 + 1, q0 - p0 - 1);
						openTags.Push(tag);
					}
					break;
				case '>':
					inTag = false;
					break;
				default:
					if(!inTag) ++subLength;
					break;
				}
				substring += _text[p0];
			}
			string s = substring;
			// Stack order puts the innermost tag first, so the appended end tags close in proper
			// nesting.
			var tags = openTags.ToArray();

			foreach(string tag in tags) {
				s += string.Format("</{0}>", tag);
			}

			txt.text = s + (cursorVisible ? '_' : ' ');
			// Grows the rect vertically to fit the text typed so far.
			txt.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, txt.preferredHeight);
			lastTime = Time.time;
		}
	}
}
