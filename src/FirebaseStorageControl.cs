using UnityEngine;

/// <summary>
/// The cloud save: hands the uploaded save text to the cloud storage.
/// </summary>
public class FirebaseStorageControl : MonoBehaviour
{
    public void Upload(string text)
    {
        CloudSave.CloudStorage.Upload(text);
    }
}
