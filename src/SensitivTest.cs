/*
 * Masks listed words in the attached UIInput with asterisks as the user types. Start launches
 * LoadWWW, which reads a word list from streaming assets and splits it on the 、 character. Start
 * also registers onChange, which does nothing until that list has loaded.
 */
using UnityEngine;
using System.Collections;

public class SensitivTest : MonoBehaviour {

	private string[] SentiWords;

	void Start () {
		StartCoroutine ("LoadWWW");
		EventDelegate.Add (transform.GetComponent<UIInput> ().onChange, onChange);
	}

	void Update () {
	
	}

	private IEnumerator LoadWWW(){
		WWW www;
		if (Application.platform == RuntimePlatform.Android) {
			www = new WWW (Application.streamingAssetsPath + "/Senticaswords.txt");
		} else {
			www = new WWW("file://"+Application.streamingAssetsPath+ "/Senticaswords.txt");
		}
		yield return www;

		if (!www.Equals (string.Empty) && !www.Equals (null)) {
			Log4NetUitl.unityLog(www.text);
			SentiWords = www.text.Split ('、');
			Log4NetUitl.unityLog(SentiWords.Length);
		}
	}


	//通用方法
	public void onChange()
	{
		string str = transform.GetComponent<UIInput>().value;
		if (SentiWords == null) {
			return;
		}
		
		Log4NetUitl.unityLog(str);
		
		// 敏感词汇的判断
		for(int i = 0; i<SentiWords.Length ; i++)
		{
			Log4NetUitl.unityLog(SentiWords[i]);
			if(str.Contains(SentiWords[i]) && !SentiWords[i].Equals(string.Empty))
			{
				// 替换操作
				Log4NetUitl.unityLog("包含敏感词汇:"+SentiWords[i]+",需要进行替换");
				string value = transform.GetComponent<UIInput>().value;
				int strLength = SentiWords[i].ToCharArray().Length;
				string repStr = string.Empty;
				for(int j = 0; j<strLength ; j++)
				{
					repStr += "*";
				}
				
				Log4NetUitl.unityLog(value.Replace(SentiWords[i],repStr));
				// Replace swaps every occurrence of the word, and the mask has one asterisk per
				// character, so a two-character word becomes "**".
				value = value.Replace(SentiWords[i],repStr);
				
				transform.GetComponent<UIInput>().value = value;
			}
		}
	}
}
