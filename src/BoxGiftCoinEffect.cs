/*
 * Cycles an Image through four coin sprites, about ten per second, starting the loop at a random
 * frame so that several coins on screen do not flip in step. StartEffect and StopEffect pause and
 * resume the loop without resetting its frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class BoxGiftCoinEffect : MonoBehaviour
{
    List<Sprite> Frames;
    int CurFrameNum;

    /// <summary>
    /// Seconds per frame: 0.1 s gives about 10 frames per second.
    /// </summary>
    private float frameInterval = 0.1f; //播放速度
    private bool isPlay = true;
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        Frames = new List<Sprite>();

        Sprite img1 = Util.GetPrefabSprite("CoinIcon1", "Sprite/CoinIcon1");
        Frames.Add(img1);

        Sprite img2 = Util.GetPrefabSprite("CoinIcon2", "Sprite/CoinIcon2");
        Frames.Add(img2);

        Sprite img3 = Util.GetPrefabSprite("CoinIcon3", "Sprite/CoinIcon3");
        Frames.Add(img3);
        
        Sprite img4 = Util.GetPrefabSprite("CoinIcon4", "Sprite/CoinIcon4");
        Frames.Add(img4);

        this.gameObject.GetComponent<Image>().sprite = Frames[0];
        // Range(0,4) excludes 4, so the loop continues from one of the four frames after the first
        // sprite has been shown.
        CurFrameNum = UnityEngine.Random.Range(0,4);
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlay)
        {
            if (Time.time - this.time >= frameInterval)
            {
                if (CurFrameNum >= Frames.Count)
                {
                    CurFrameNum = 0;
                }
                this.time = Time.time;
                this.gameObject.GetComponent<Image>().sprite = Frames[CurFrameNum];
                // SetNativeSize resizes the Image to each sprite, so frames of different sizes
                // also change the coin's size on screen.
                this.gameObject.GetComponent<Image>().SetNativeSize();
                CurFrameNum++;
                if (CurFrameNum >= Frames.Count)
                {
                    CurFrameNum = 0;
                }
            }

        }
    }

    //开始动画
    public void StartEffect()
    {
        isPlay = true;
    }
    
    //结束动画
    public void StopEffect()
    {
        isPlay = false;
    }
    
}
