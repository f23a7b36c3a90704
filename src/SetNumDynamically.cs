/*
 * Coroutine that counts a Text label from baseNum to targetNum, prefixed with preStr, in timeNum /
 * fixedDeltaTime equal steps, one each time it resumes after yield return null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetNumDynamically : MonoBehaviour
{
    public static IEnumerator SetNumByAdding(int targetNum, float timeNum, Text targetText, string preStr = "",float baseNum=0)
    {
        // E.g. timeNum 1 and a fixed step of 0.02 give 50 steps; counting 0 to 100 then advances
        // by 2.
        float stepCount = timeNum / Time.fixedDeltaTime;
        // Equal values take this branch, and only baseNum is shown.
        if (targetNum >= baseNum)
        {

            float step = 1 * (targetNum - baseNum) / stepCount;
            targetText.text = preStr + Convert.ToInt32(baseNum);
            while (baseNum < targetNum)
            {
                baseNum += step;
                // An overshoot shows the exact target and ends the loop; with timeNum 0 the step
                // is infinite, so the target shows at once.
                if (baseNum > targetNum)
                {
                    targetText.text = preStr + Convert.ToInt32(targetNum);
                    break;
                }
                targetText.text = preStr + Convert.ToInt32(baseNum);
                yield return null;
            }
        }
        else
        {
            float step = 1f * (targetNum - baseNum) / stepCount;
            targetText.text = preStr + Convert.ToInt32(baseNum);
            while (targetNum < baseNum)
            {
                baseNum += step;
                if (baseNum < targetNum)
                {
                    targetText.text = preStr + Convert.ToInt32(targetNum);
                    break;
                }
                targetText.text = preStr + Convert.ToInt32(baseNum);
                yield return null;
            }
        }
    }
}
