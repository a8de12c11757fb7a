/*
 * Each frame, points this object's up axis toward the Home-tagged object, and shows its child
 * arrow sprite only at or beyond maxDistance.
 */
using UnityEngine;

public class HomeArrowFollow : MonoBehaviour
{
    private Transform home;
    private SpriteRenderer arrow;

    [SerializeField] private float maxDistance = 10f;

    void Start()
    {
        home = GameObject.FindGameObjectWithTag("Home").transform;
        arrow = transform.Find("HomeArrow").GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(home.position, transform.position) < maxDistance)
        {
            arrow.enabled = false;
        }
        else
            arrow.enabled = true;
        Vector3 direction = home.position - transform.position;
        direction.Normalize();
        // Atan2 measures from +x while the sprite faces +y, hence the 90 degree offset: home
        // straight to the right gives 0, then -90.
        float rotateZ = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rotateZ-90f);
    }
}
