using UnityEngine;

public class DVER : Unit
{
    private bool destroyed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {

        var _Vzriv_rocket = collider.GetComponent<Vzriv_rocket>();

        if (_Vzriv_rocket && !destroyed)
        {

            Destroy(gameObject);
            destroyed = true;
        }
    }
}
