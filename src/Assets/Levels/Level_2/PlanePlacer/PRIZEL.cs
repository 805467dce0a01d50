/*
 * Makes this object follow the pointer: each frame, the AimTargeting screen position is cast from
 * the main camera onto a plane.
 */
using UnityEngine;
using Assets.InputSystem;
public class PRIZEL : MonoBehaviour
{
    public Vector3 kursor;
    Vector3 kursor_in_world;
    void Start()
    {
       
    }

    void Update()
    {
       kursor = PlayerInputManager.PlayerInput.Player.AimTargeting.ReadValue<Vector2>();
        kursor_in_world = GetWorldPositionOnPlane(kursor, 0);
        transform.position = kursor_in_world;
    }

    public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition, float z)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        // The plane's normal is world forward, so the result lies at the given z; for example, z 0
        // puts the object on the 2D gameplay plane.
        Plane xy = new Plane(Vector3.forward, new Vector3(0, 0, z));
        float distance;
        xy.Raycast(ray, out distance);
        return ray.GetPoint(distance);
    }
}
