using UnityEngine;

[DisallowMultipleComponent]
public class AssetController : MonoBehaviour
{
    public static AssetController Instance;

    public CreatureExampleAsset CreatureExampleAsset;

    #region Unity Standard Methods

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        // Keeps the first instance across scene loads; later copies destroy their whole
        // GameObject.
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    #endregion
}
