/*
 * Manages a row of UI point images taken from this object's children, letting callers tint them or
 * show and hide them together. On Awake it moves the CanvasUI rect. Start fills pointList, so
 * SetColor and ShowPoint only reach the children after Start has run (plus any entries set in the
 * inspector). BallMove drives a single point upward in an endless tween loop while replaying its
 * animation clip.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BallLineDg : MonoBehaviour
{
    public List<Transform> pointList =new List<Transform>();
    bool click = false;

    void Awake()
    {
        // Requires an object named CanvasUI with a RectTransform in the scene, or Find returns
        // null and this line throws.
        GameObject.Find("CanvasUI").GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, -5.6f, 0);
    }

    public void SetColor(Color curColor)
    {
        foreach (Transform child in pointList)
        {
            // Only the RGB channels change. Each image keeps its own alpha, so faded points stay
            // faded.
            child.GetComponent<Image>().color = new Color(curColor.r, curColor.g, curColor.b, child.GetComponent<Image>().color.a);
        }
    }

    public void ShowPoint(bool isShow)
    {
        foreach (Transform child in pointList)
        {
            child.GetComponent<Image>().enabled = isShow;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Appends every direct child in hierarchy order without clearing the list first.
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            pointList.Add(child);
        }
    }

    void BallMove(Transform point)
    {
        point.transform.localPosition = new Vector3(0, -400, 0);
        // Each 8-second linear rise from y -400 to y 400 calls BallMove again from OnComplete,
        // which snaps the point back to -400 and repeats with no end.
        point.DOLocalMove(new Vector3(0, 400, 0), 8f).SetEase(Ease.Linear).OnComplete(()=> {
            BallMove(point);
        });
        point.GetComponent<Animation>().Stop();
        point.GetComponent<Animation>().Play("ballLineAnimation");
    }

    public void StartPlay()
    {
        if(click)
        {
            
        }
    }
}
