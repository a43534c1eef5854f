using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts a message formatted with its parameters into the Text on the same object. The message is
/// the Text's own text until SetMessage gives another one.
/// </summary>
public class I18nedText : MonoBehaviour {
    public string message;
    private object[] parameters;

    public void SetParams(params object[] parameters) {
        this.parameters = parameters;
        Refresh();
    }

    public void SetMessage(string message, params object[] parameters) {
        this.message = message;
        this.parameters = parameters;
        Refresh();
    }

    private void Refresh() {
        Text text = GetComponent<Text>();
        if (message == null) {
            message = text.text;
        }
        text.text = parameters == null || parameters.Length == 0 ? message : string.Format(message, parameters);
    }
}
