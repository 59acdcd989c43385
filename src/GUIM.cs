/*
 * Draws a sprite-digit HUD: it shows the loaded scene's index as the stage number, runs a
 * per-frame elapsed-time display, and counts a score up on screen. Start sets up the digits and
 * launches TimeShow, which loops while gameRun is true. StepByStepAddScore has to be started as a
 * coroutine. Each digit is drawn by setting a sprite name to the name of the matching scoreNumber
 * texture.
 */
using UnityEngine;
using System.Collections;

public class GUIM : MonoBehaviour {
    /// <summary>
    /// Indexed by digit value 0 to 9; only each texture's name is read, as a sprite name.
    /// </summary>
    public Texture[] scoreNumber = new Texture[10];
    public UISprite[] stageShow = new UISprite[3];
    public UISprite[] scoreShow = new UISprite[8];    //123456;
    public UISprite[] timeShow = new UISprite[4];
    public UISprite[] commaShow = new UISprite[2];
    public int stageNumber;

    public float timePass;
    public float timeFix;
    public int time10;

    /// <summary>
    /// Timer digits: seconds units, seconds tens (wraps at 6), minutes units, minutes tens.
    /// </summary>
    int[] timeInt = new int[4];
    public bool gameRun;
    public int scoreSum;
    int scoreCul;

    string[] sumCulString;

    int scoreLength;

    
	void Start () {
        gameRun = true;
        scoreLength = 1;
        StageShow();
        for (int i = 0; i < 4; i++)
        {
            timeShow[i].gameObject.SetActive(true);
            timeInt[i] = 0;
        }
        // Index 7, the rightmost score slot, stays visible to show the first digit.
        for (int i = 0; i < 7; i++)
        {
            scoreShow[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < 2; i++)      //逗号隐藏
        {
            commaShow[i].gameObject.SetActive(false);
        }
        StartCoroutine(TimeShow());
	}

    void StageShow()
    {
        stageNumber = Application.loadedLevel;
        int length = stageNumber.ToString().Length;
        string[] strArr = new string[3];

        // The level index must have at most three digits, because both arrays hold three.
        for (int i = 0; i < 3; i++)
        {
            stageShow[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < length; i++)
        {
            strArr[i] = stageNumber.ToString().Substring(i, 1);
            stageShow[i].gameObject.SetActive(true);
            // Digits are stored in reverse: for level 12, '1' goes to stageShow[1] and '2' goes to
            // stageShow[0].
            stageShow[length - 1 - i].spriteName = (scoreNumber[int.Parse(strArr[i])]).name;
        }
        // Moves the group left 67.5 units for each unused slot, giving -67.5 for a two-digit
        // stage.
        stageShow[0].gameObject.transform.parent.transform.localPosition = new Vector3(-67.5f * (3 - length), 0, 0);
    }

    IEnumerator TimeShow ()
    {
        while (gameRun)
        {
            timePass = Time.timeSinceLevelLoad;
            // time10 counts the seconds already shown, so at most one second is added per frame.
            // Example: 3.2 s into the level with time10 3 gives 0.2, so no tick.
            timeFix = timePass - time10;
            if (timeFix >= 1)
            {
                timeInt[0]++;
                time10++;
            }
            if (timeInt[0] >= 10)
            {
                timeInt[1]++;
                timeInt[0] = 0;
            }
            if (timeInt[1] >= 6)
            {
                timeInt[2]++;
                timeInt[1] = 0;
            }
            if (timeInt[2] >= 10)
            {
                timeInt[3]++;
                timeInt[2] = 0;
            }
            // From here on every digit is held at 9.
            if (timePass > 5999.99f)        //限定时间
            {
                for (int i = 0; i < 4; i++)
                {
                    timeInt[i] = 9;
                }   
            }
            for (int i = 0; i < 4; i++)
            {
                timeShow[i].spriteName = scoreNumber[timeInt[i]].name;
            }
            yield return null;
        }
    }

    void ScoreShow ()
    {

    }

    void ScoreCalculation ()
    {
    }

    public IEnumerator StepByStepAddScore(int score) 	//逐步添加分数
    {
        // The total rises at once, and the shown value catches up by one per frame, so adding 50
        // takes 50 frames; a zero or negative score skips the loop.
        scoreSum += score;
        while (scoreCul < scoreSum)
        {
            scoreCul = scoreCul + 1;
            sumCulString = new string[scoreCul.ToString().Length];
            for (var i = 0; i < scoreCul.ToString().Length; i++)
            {
                sumCulString[i] = scoreCul.ToString().Substring(i, 1);
                // Right-aligns the digits in slots 8-len to 7, so 10 writes '1' to scoreShow[6]
                // and '0' to scoreShow[7]; at most eight digits fit.
                scoreShow[8 - scoreCul.ToString().Length + i].spriteName = scoreNumber[int.Parse(sumCulString[i])].name;
                // When the count gains a digit, for example 9 to 10, the new leftmost slot is
                // switched on; raising scoreLength keeps this to once per added digit.
                if (scoreCul.ToString().Length == scoreLength + 1)
                {
                    scoreShow[8 - scoreCul.ToString().Length].gameObject.SetActive(true);
                    scoreLength++;
                }
            }
            yield return null;
        }
    }
}
