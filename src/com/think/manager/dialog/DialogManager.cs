using UnityEngine;

namespace com.think.manager.dialog
{
    public class DialogManager
    {
        public static readonly DialogManager instance = new DialogManager();
        /// <summary>
        /// The confirm dialog opened last.
        /// </summary>
        public GameObject confirmDialog;

        /// <summary>
        /// Opens the confirm dialog from its prefab and shows the text in its label.
        /// </summary>
        public void OpenConfirmDialog(string text)
        {
            confirmDialog = Object.Instantiate(Resources.Load("ConfirmDialog")) as GameObject;
            confirmDialog.GetComponentInChildren<UILabel>().text = text;
        }
    }
}
