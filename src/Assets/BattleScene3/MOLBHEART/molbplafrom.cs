/*
 * Moves a UI platform back and forth the same way the heart target moves. Start fades the
 * platform's image in, and the platform reverses direction at ±350 local x. The player reparents
 * itself onto objects tagged molbplatform while touching them, so a player standing on this
 * platform moves with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class molbplafrom : MonoBehaviour
{
    private Rigidbody2D rb;
    public float speed;
    public GameObject molbplatform;
    private bool movedirection = true;
    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        StartCoroutine(visible());
    }
    IEnumerator visible()
    {
        for (float i = 0.05f; i < 1; i += 0.05f)
        {
            Color tmp = molbplatform.GetComponent<Image>().color;
            tmp.a = i;
            molbplatform.GetComponent<Image>().color = tmp;
            yield return new WaitForSeconds(0.05f);
        }

    }

    void Update()
    {
        moveplatform();
    }
    private void moveplatform() {
        // Same flip rule as the heart, but at ±350. Direction changes only after a bound is
        // crossed, and speed * deltaTime sets how far the platform moves each frame.
        if (molbplatform.GetComponent<RectTransform>().localPosition.x > 350)
        {
            movedirection = false;
        }
        else if (molbplatform.GetComponent<RectTransform>().localPosition.x < -350)
        {
            movedirection = true;
        }
        if (movedirection == true)
        {
            // y is kept and z is set to 0; for example, x 100 with speed 120 at 60 fps becomes x
            // 102 in the next frame.
            molbplatform.GetComponent<RectTransform>().localPosition = new Vector3(molbplatform.GetComponent<RectTransform>().localPosition.x + speed * Time.deltaTime, molbplatform.GetComponent<RectTransform>().localPosition.y );
        }
        else
        {
            molbplatform.GetComponent<RectTransform>().localPosition = new Vector3(molbplatform.GetComponent<RectTransform>().localPosition.x - speed * Time.deltaTime, molbplatform.GetComponent<RectTransform>().localPosition.y);
        }
    }
}
