/*
 * Turns a list entry into a button. A click highlights the entry with its background, the choice
 * image and the panel's choice text colour, then passes the entry's id to
 * BoxTxUIView.ResetChoiceItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxTxItem : MonoBehaviour
{
    public int id;
    
    // Start is called before the first frame update
    void Start()
    {
        gameObject.AddComponent<Button>().onClick.AddListener(OnClick);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnClick()
    {
        gameObject.transform.Find("Bg").gameObject.SetActive(true);
        // The panel is looked up through the CanvasUI tag on every click.
        gameObject.transform.Find("TriangleLevelText").GetComponent<Text>().color = GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxTxUI").GetComponent<BoxTxUIView>().choiceTextUIColor;
        //更新图片
        gameObject.transform.Find("ChoiceImg").gameObject.SetActive(true);
        GameObject.FindGameObjectWithTag("CanvasUI").transform.Find("BoxTxUI").GetComponent<BoxTxUIView>().ResetChoiceItem(id);
    }
}
