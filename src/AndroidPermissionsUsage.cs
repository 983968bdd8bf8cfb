/*
 * Requests Android external storage write and read permissions through one lazily created
 * instance. InitiatePermissionsUsage checks the write permission and requests both only when it is
 * missing; the outcome is only logged.
 */
using UnityEngine;

public class AndroidPermissionsUsage
{
    const string WRITE_STORAGE_PERMISSION = "android.permission.WRITE_EXTERNAL_STORAGE";
    const string READ_STORAGE_PERMISSION = "android.permission.READ_EXTERNAL_STORAGE";

    static AndroidPermissionsUsage _instance;
    public static AndroidPermissionsUsage Instance
    {
        get
        {
            // Created on first access; since the constructor is private, this getter is the only
            // way to get an instance.
            if(_instance == null)
            {
                _instance = new AndroidPermissionsUsage();
            }
            return _instance;
        }
    }

    string[] permissionNames = new string[] { WRITE_STORAGE_PERMISSION , READ_STORAGE_PERMISSION };

    AndroidPermissionsUsage()
    {
        
    }

    public void InitiatePermissionsUsage()
    {
        if (!CheckPermissions())           
        {
            AskForGrantPermissions();
        }
        
        
    }

    bool CheckPermissions()
    {
        // Only the write permission is checked, and other platforms report true, so no request is
        // made there.
        if(Application.platform == RuntimePlatform.Android)
        {
            return AndroidPermissionsManager.IsPermissionGranted(WRITE_STORAGE_PERMISSION);
        }

        return true;
    }
    void AskForGrantPermissions()
    {
        // Callbacks only log the result.
        AndroidPermissionsManager.RequestPermission(permissionNames, new AndroidPermissionCallback(
            (string grantedPermission) => {
                Debug.Log("permissions granted");
            },
            (string deniedPermission) => {
                Debug.Log("permissions denied");                
            }));
    }
}
