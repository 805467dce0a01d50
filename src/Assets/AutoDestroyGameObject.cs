using UnityEngine;

public class AutoDestroyGameObject : MonoBehaviour
{
    public float time = 10;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("destroyTheObject", time);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void destroyTheObject() {
        Destroy(gameObject);
    }
}
