/*
 * Gates startup on the Android external-storage write permission: when it is granted, Awake hides
 * messagePanel and loads _STARTUP, otherwise it shows the panel, and NeedPermission quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PermissionMananger : MonoBehaviour 
{
    public GameObject messagePanel;

    private void Awake ()//Entrance Point
    {
        if (UniAndroidPermission.IsPermitted (AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            messagePanel.SetActive (false);
            SceneManager.LoadScene ("_STARTUP");
        }

        else
        { 
            messagePanel.SetActive (true);
        }
    }

    public void NeedPermission ()
    {
        Application.Quit (); 
    }
}
