using UnityEngine;

public class ToastUtils
{
    
    static ToastView toastView;

    static string toastPrefabPath = "Prefabs/Toast";
    /// <summary>
    /// 展示 toast 弹出框
    /// </summary>
    /// <param name="txt">提示语</param>
    public static void ShowToast(string txt)
    {
        toastView = ToastView.Instance;
        if (toastView == null)
        {
             GameObject toastPrefab = Resources.Load<GameObject>(toastPrefabPath);
            GameObject.Instantiate(toastPrefab);
            // This reads the component from the prefab asset, not from the spawned instance. When
            // the prefab lacks one, toastView stays null for this call and no text is shown.
            ToastView toastView1 = toastPrefab.GetComponent<ToastView>();
            if (toastView1 == null)
            {
                toastPrefab.AddComponent<ToastView>();
            }
            toastView = toastView1;

        }

        if (toastView != null)
        {
            toastView.ShowText(txt);
        }

    }


}
