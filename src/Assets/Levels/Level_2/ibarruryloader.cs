using UnityEngine;
/// <summary>
/// Only holds Begin and End markers and has no behaviour.
/// </summary>
public class ibarruryloader : MonoBehaviour
{
    public Transform Begin;
    public Transform End;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
