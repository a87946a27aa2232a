/*
 * Placement preview that follows the mouse while the player picks a tower spot. Each frame it
 * raycasts from the cursor and snaps the hit point to a grid. It turns red when it overlaps layer
 * 3 or 7 objects or when the player cannot afford cost. Left click spawns GameTower there, charges
 * cost and removes the preview; right click only removes it. Both paths reset
 * GameManager.canGetModelTower so UIScript can create another preview.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelTower : MonoBehaviour
{
    public Rigidbody rb;
    public Renderer Renderer;
    public GameObject GameTower;
    public LayerMask IgnoreMe;
    private Vector3 worldPosition;
    private RaycastHit hit;

    public int cost = 2;
    public float GridLockAccuracy = 0.1f;

    private Color defaultColor;
    private List<GameObject> collisions;

    private bool isColliding;

    private void Start()
    {
        collisions = new List<GameObject>();
        defaultColor = Renderer.material.color;
    }

    private void Update()
    {
        bool enoughMoney = cost <= GameManager.Instance.Money;

        // && binds tighter than ||, so placement is blocked by any overlap or by too little money.
        bool isBlocked = collisions != null && collisions.Count >= 1 || !enoughMoney;

        // If the ray misses, worldPosition keeps its previous value.
        if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, ~IgnoreMe))
        {
            worldPosition = hit.point;
            worldPosition = GridLock(worldPosition);
            // Lifts the position by half the model's scaled height above the hit point.
            worldPosition.y += transform.lossyScale.y / 2;
        }

        if (isBlocked)
        {
            Color blockedColor = Color.red;
            blockedColor.a = defaultColor.a;
            isColliding = true;
            Renderer.material.color = blockedColor;
        }
        else
        {
            isColliding = false;
            Renderer.material.color = defaultColor;
        }

        if (Input.GetMouseButtonDown(1))
        {
            GameManager.canGetModelTower = true;
            Destroy(gameObject);
        }

        if (Input.GetMouseButtonDown(0) == true && isColliding == false && GameManager.Instance.Money >= cost)
        {
            Instantiate(GameTower, worldPosition, Quaternion.identity);
            GameManager.Instance.MoneyEdit(-cost);
            GameManager.canGetModelTower = true;
            Destroy(gameObject);
        }
    }

    private void FixedUpdate()
    {
        // The position computed in Update is applied here, in the physics step, through the
        // rigidbody.
        rb.MovePosition(worldPosition);
    }

    private void OnTriggerEnter(Collider other)
    {
        switch (other.gameObject.layer)
        {
            case 3:
                collisions.Add(other.gameObject);
                break;

            case 7:
                collisions.Add(other.gameObject);
                break;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        switch (other.gameObject.layer)
        {
            case 3:
                collisions.Remove(other.gameObject);
                break;

            case 7:
                collisions.Remove(other.gameObject);
                break;
        }
    }

    public Vector3 GridLock(Vector3 position)
    {
        Vector3 lockedPosition = position;

        // Snaps x and z to multiples of GridLockAccuracy. With 0.1, x = 1.234 gives Round(12.34) =
        // 12, so 1.2. y is left unchanged.
        lockedPosition.x = Mathf.Round(position.x / GridLockAccuracy) * GridLockAccuracy;
        lockedPosition.z = Mathf.Round(position.z / GridLockAccuracy) * GridLockAccuracy;

        return lockedPosition;
    }


}
