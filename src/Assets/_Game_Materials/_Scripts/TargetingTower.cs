/*
 * Tracks layer-7 objects inside the tower's sphere trigger, picks the earliest-entered one as
 * Target and turns the tower toward it around the vertical axis. Other tower scripts read
 * isTargeting and Target to decide when to act.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TargetingTower : MonoBehaviour
{
    public bool isTargeting;
    public int Range = 6;

    float t;

    public GameObject Tower;
    public GameObject Target;

    SphereCollider SphereCollider;

    private List<GameObject> objectsWithinRange;

    public void Start()
    {
        this.Tower = gameObject;
        SphereCollider = this.Tower.GetComponent<SphereCollider>();
        // Range / 2 is integer division done before the float assignment, so Range 6 gives radius
        // 3 and Range 5 gives 2.
        SphereCollider.radius = Range / 2;
        objectsWithinRange = new List<GameObject>();
    }

    public void Update()
    {
        if (objectsWithinRange != null)
        {
            if (objectsWithinRange.Count > 0)
            {
                isTargeting = true;

                // Entries stay in the order they arrived, so the oldest enemy still in range is
                // targeted.
                Target = objectsWithinRange.First();
            }
            
        }

        if(Target != null)
        {
            Rotate();
        }
        else
        {
            isTargeting = false;
            objectsWithinRange.Remove(Target);
        }
        
    }
    
    private void Rotate()
    {
        // The lerp factor climbs from 0 to 1 over 10 seconds of scaled time, then starts again
        // from 0.
        t += Time.deltaTime / 10;
        Vector3 direction = Target.transform.position - Tower.transform.position;
        Quaternion toRotation = Quaternion.LookRotation(direction);
        Vector3 euler = toRotation.eulerAngles;
        // Only the yaw of the look direction is kept, so the tower stays upright.
        Tower.transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, euler.y, 0), Mathf.Clamp01(t));
        
        if(t >= 1)
        {
            t = 0;
        }
    }

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.layer == 7)
        {
            objectsWithinRange.Add(collision.gameObject);
        }
    }

    private void OnTriggerExit(Collider collision)
    {
        if (collision.gameObject.layer == 7)
        {
            objectsWithinRange.Remove(collision.gameObject);

            // Clearing Target when the list empties lets Update switch isTargeting off.
            if (objectsWithinRange.Count() < 1)
            {
                Target = null;
            }
        }
    }
}
