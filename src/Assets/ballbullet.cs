/*
 * UI projectile that homes on a target chosen among objects tagged molbheart and molbball,
 * measured from the object tagged molbplayer. Start picks the target once, Update moves the
 * bulletball RectTransform toward it, and the object destroys itself when no target exists, when
 * the target disappears, or on touching a molbheart or moleball component. All distances use
 * localPosition, so positions are compared in each object's parent space.
 */
using UnityEngine;

public class ballbullet : MonoBehaviour
{
    public GameObject bulletball;
    private Rigidbody2D rb;

    public float speed;
    private GameObject heart;
    private GameObject ball;
    private GameObject playerr;
    private bool moveball;

    void Start()
    {
        bulletball.GetComponent<RectTransform>().localScale = Vector3.one;
        playerr = GameObject.FindGameObjectWithTag("molbplayer");
        heart = GameObject.FindGameObjectWithTag("molbheart");
        ball = GameObject.FindGameObjectWithTag("molbball");


        if (heart && ball)
        {
            // FindGameObjectWithTag returns just one ball, so this only decides whether the heart
            // is closer than that ball; otherwise every ball is searched.
            if (Vector3.Distance(heart.GetComponent<RectTransform>().localPosition, playerr.GetComponent<RectTransform>().localPosition) < Vector3.Distance(ball.GetComponent<RectTransform>().localPosition, playerr.GetComponent<RectTransform>().localPosition))
            {
                heart = heart;
            }
            else
            {
                findnearestball();
            }
            moveball = true;
        }
        else if (heart && !ball)
        {
            heart = heart;
            moveball = true;
        }
        else if (!heart && ball)
        {
            findnearestball();
            moveball = true;
        }
        else
        {
            Destroy(gameObject);
        }


        rb = GetComponent<Rigidbody2D>();
    }
    void findnearestball()
    {
        GameObject[] findBalls = GameObject.FindGameObjectsWithTag("molbball");

        // Balls 1000 or more local units away are never chosen; if none is closer, heart keeps its
        // previous value, which is null when no heart was found, and Update then destroys the
        // projectile.
        float distance = 1000;
        foreach (var b in findBalls)
        {
            if (Vector3.Distance(playerr.GetComponent<RectTransform>().localPosition, b.GetComponent<RectTransform>().localPosition) < distance)
            {
                distance = Vector3.Distance(playerr.GetComponent<RectTransform>().localPosition, b.GetComponent<RectTransform>().localPosition);
                heart = b;
            }
        }
    }


    void Update()
    {
        if (moveball)
        {
            if (heart)
            {
                bulletball.GetComponent<RectTransform>().localPosition = Vector2.MoveTowards(bulletball.GetComponent<RectTransform>().localPosition, heart.GetComponent<RectTransform>().localPosition, speed * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    protected virtual void OnTriggerEnter2D(Collider2D collider)
    {
        var pick_up = collider.GetComponent<molbheart>();
        var pick_up1 = collider.GetComponent<moleball>();
        if (pick_up)
        {
            Destroy(gameObject);

        }
        if (pick_up1)
        {
            Destroy(gameObject);
        }

    }
}
