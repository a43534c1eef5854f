/*
 * Plays a sprite animation on the Image component by cycling through PicList. It advances one
 * frame every timeLimit seconds and wraps back to the first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpirteAnimation : MonoBehaviour
{
    private Image image;
    private float timer = 0;
    private int num = 0;

    public List<Sprite> PicList = new List<Sprite>();
    public float timeLimit = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        image = transform.GetComponent<Image>();

    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= timeLimit)
        {
            imageChange();
            // Resetting to 0 drops any overshoot, so each frame lasts slightly longer than
            // timeLimit.
            timer = 0;
        }
    }
    void imageChange()
    {
        // The first change shows PicList[1], not [0]. With a single sprite, the index stays at 0.
        num++;
        if (num >= PicList.Count)
        {
            num = 0;
        }

        image.sprite = PicList[num];
    }
}
