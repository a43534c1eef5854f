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
            GameObject toastObject = GameObject.Instantiate(toastPrefab);
            // The component is taken from the spawned instance, and added to it when the prefab
            // lacks one.
            ToastView toastView1 = toastObject.GetComponent<ToastView>();
            if (toastView1 == null)
            {
                toastView1 = toastObject.AddComponent<ToastView>();
            }
            toastView = toastView1;

        }

        if (toastView != null)
        {
            toastView.ShowText(txt);
        }

    }


}
