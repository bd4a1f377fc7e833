/*
 * Throws an object from Perso.i's position: it flies horizontally `distance` units in the facing
 * direction, then homes back to Perso.i. Fire resets and activates it, and FixedUpdate moves it
 * one step per physics tick. When it gets back, it hides itself and sets crossHave. Each step it
 * calls Attack on everything its box overlaps.
 */
using UnityEngine;

public class Cross : MonoBehaviour
{
    public float distance;
    public float vitesse;
    public Transform gfx;
    Vector3 cible;
    bool retour;

    public BoxCollider2D box;
    public float distLent = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        // Stays hidden until Fire activates it.
        gameObject.SetActive(false);
    }

    public void Fire()
    {
        retour = false;
        // The same raised point is the homing target on the way back.
        transform.position = Perso.i.transform.position + Vector3.up * Perso.i.colliderRadius;
        var direction = Perso.i.droite ? 1 : -1;
        gfx.localScale = new Vector3(direction,1,1);
        // For example, with distance 5 facing left, cible lies 5 units left of the launch point.
        cible = transform.position + Vector3.right * direction * distance;
        gameObject.SetActive(true);
    }

	void FixedUpdate()
    {
        float sp = vitesse;
        Vector3 DiffCible = cible -transform.position;
        // This tests distance to cible even while returning, so speed halves near that point on
        // both legs.
        if (DiffCible.sqrMagnitude <= distLent * distLent)
        {
            sp *= 0.5f;
        }

        if (retour)
        {
            var delta = Perso.i.transform.position + Perso.i.colliderRadius*Vector3.up - transform.position;
            // Squared distances are compared to avoid square roots: with sp 10 and fixedDeltaTime
            // 0.02, arrival is within 0.2 units.
            if (delta.sqrMagnitude <= sp * Time.fixedDeltaTime * sp * Time.fixedDeltaTime)
            {
                gameObject.SetActive(false);
                Perso.i.crossHave = true;
                return;
            }
        }
        else
        {
            var delta = cible - transform.position;
            if (delta.sqrMagnitude <= sp * Time.fixedDeltaTime * sp * Time.fixedDeltaTime)
            {
                // Snaps to cible instead of overshooting before turning back.
                transform.position = cible;
                retour = true;
                return;
            }
        }

        var dir = retour ?
           (Perso.i.transform.position + Perso.i.colliderRadius * Vector3.up - transform.position).normalized :
           (cible - transform.position).normalized;
        dir *= sp * Time.fixedDeltaTime;

        transform.position +=  dir;

        var objects = Physics2D.OverlapAreaAll(transform.position - (Vector3)box.size / 2, transform.position + (Vector3)box.size / 2, Perso.i.attackLM);
        foreach (var o in objects)
        {
            Perso.i.Attack(o.gameObject);

            if (o.GetComponent<MurDestructible>())
            {
                // Attack is applied first, then the outward leg ends early.
                retour = true;
            }
        }
    }
}
