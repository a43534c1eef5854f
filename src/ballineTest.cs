/*
 * Plays this object's animation clips one after another, cross-fading into each one and waiting
 * for its full length. The sequence stops once it reaches "ballLineAnimation". If the last clip
 * ends without reaching that name, a new run starts from the first clip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ballineTest : MonoBehaviour
{
  
    Animation ani;
    List<string> list;

    void OnEnable()
    {
        ani = GetComponent<Animation>();
        list = new List<string>();

        foreach (AnimationState state in ani)
        {
            list.Add(state.name);
        }

        // Stops earlier runs, so re-enabling the object does not stack several sequences.
        StopAllCoroutines();
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        foreach(var name in list)
        {
            ani.CrossFade(name);
            if(name == "ballLineAnimation")
            {
                break;
            }
            else
            {
                yield return new WaitForSeconds(ani.GetClip(name).length);
                // Matches on the name of the last clip, so a duplicate of that name earlier in the
                // list would also restart the sequence.
                if(name.CompareTo(list[list.Count-1])==0)
                {
                    StartCoroutine(Wait());
                }
            }
        }
    }
}
