/*
 * Sets the drawing order of a car body and its wheels from the object's height, placing it in
 * bands between five marker heights read once at Start.
 */
using UnityEngine;

public class OrInLaChange : MonoBehaviour
{
    public SpriteRenderer mashina;
    public SpriteRenderer kol1;
    public SpriteRenderer kol2;
    public SpriteRenderer kolzad;
    public Transform l1;
    public Transform l2;
    public Transform l3;
    public Transform l4;
    public Transform l5;
    float y1, y2, y3, y4, y5, y;
    void Start()
    {
        y1 = l1.position.y;
        y2 = l2.position.y;
        y3 = l3.position.y;
        y4 = l4.position.y;
        y5 = l5.position.y;
    }

    void Update()
    {
        y = transform.position.y;
        // Bands assume l1 to l5 descend; e.g. y between y2 and y1 gives body -38, rear wheel -37,
        // front wheels -36. Below y5 the previous order stays.
        if(y > y1)
        {
            changeOrder(-48);
        }
        else if (y > y2)
        {
            changeOrder(-38);
        }
        else if (y > y3)
        {
            changeOrder(-28);
        }
        else if (y > y4)
        {
            changeOrder(-18);
        }
        else if (y > y5)
        {
            changeOrder(-8);
        }
    }
    
    void changeOrder(int order)
    {
        mashina.sortingOrder = order;
        kolzad.sortingOrder = order + 1;
        kol1.sortingOrder = order + 2;
        kol2.sortingOrder = order + 2;
    }
}
