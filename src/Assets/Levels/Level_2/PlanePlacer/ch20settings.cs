using UnityEngine;
/// <summary>
/// Auto-runner. It moves right at speed units per second, jumps when an "888"-tagged object is
/// within 2 units horizontally, and collects AMMO on contact.
/// </summary>
public class ch20settings : MonoBehaviour
{
    public float speed = 5.0f;
    bool jumped;
    Transform box;
    Rigidbody2D rigidbody1;
    AudioSource pg;
    public AudioClip jump;
    public AudioClip opa;


    void Start()
    {
        rigidbody1 = GetComponent<Rigidbody2D>();
        pg = GetComponent<AudioSource>();
    }

    void Update()
    {
        // The null-conditional lets the runner keep moving in scenes with no "888" objects.
        box = FindClosestEnemy()?.transform;
        if (box != null && Mathf.Abs(box.transform.position.x - transform.position.x) < 2)
        {
            Jump();
        }
        // The target is always one unit ahead, so each frame moves speed * deltaTime; for example,
        // 5 * 0.02 = 0.1 units at 50 fps.
        transform.position = Vector3.MoveTowards(transform.position, transform.position + Vector3.right, speed * Time.deltaTime);
    }

    public GameObject FindClosestEnemy()
    {
        //просматриваем все объекты с тэгом 888
        GameObject[] gos = GameObject.FindGameObjectsWithTag("888");

        //создаём переменную для объекта
        GameObject closest = null;
        //создаём бесконечную переменную distance (расстояние)
        //конечно, она не будет бесконечно большой, потому что потом мы её заменим
        float distance = Mathf.Infinity;
        //получаем точную позицию игрока в переменную position
        Vector3 position = transform.position;
        //запускаем цикл для просмотра всех врагов
        foreach (GameObject go in gos)
        {
            //получаем точную позицию врага в переменную 
            Vector3 diff = go.transform.position - position;
            //получаем текущее расстояние между игроком и врагом
            float curDistance = diff.sqrMagnitude;
            //проверяем, если текущее расстояние меньше, того, что было,
            //записываем результаты в closest и distance
            if (curDistance < distance)
            {
                closest = go;
                distance = curDistance;
            }
        }
        //если мы нашли ближайшего врага, закончив цикл, мы возвращаем closest
        return closest;
    }

    void Jump()
    {
        if (!jumped)
        {
            rigidbody1.AddForce(transform.up * 200.0f, ForceMode2D.Impulse);
            // The 3 s lockout keeps the runner from jumping again every frame while it is still
            // near the same object.
            jumped = true;
            pg.PlayOneShot(jump);
            Invoke("j1", 3f);
        }
    }
    void j1()
    {
        jumped = false;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        AMMO ammo = collision.GetComponent<AMMO>();
        if (ammo)
        {
            pg.PlayOneShot(opa);
            ammo.destr();
        }
    }
}
