using UnityEngine;

public class TRIGGER : MonoBehaviour
{
    public bool type_exit;
    public GameObject house_outer;
    public GameObject dojd;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        var ch = collision.GetComponent<Character>();

        if (ch && type_exit)
        {
            house_outer.SetActive(true);
            dojd.SetActive(true);
        }

        if (ch && !type_exit)
        {
            house_outer.SetActive(false);
            dojd.SetActive(false);
        }
    }
}
