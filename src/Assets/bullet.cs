/*
 * On any collision, including with objects tagged "Container", this hides the object it hit and
 * the bq object. It then spawns prefebExplosion at its own position and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class bullet : MonoBehaviour
{
    public Transform bq;
    public GameObject prefebExplosion;
    public bullet()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Container")
        {
            collision.gameObject.SetActive(false);
            this.bq.gameObject.SetActive(false);
            GameObject explosion = (GameObject) Instantiate(this.prefebExplosion, this.transform.position, this.transform.rotation);
            // The delayed Destroy removes the explosion three seconds later, which gives its
            // effect time to play.
            Destroy(explosion, 3f);                       
        }
        else
        {
            collision.gameObject.SetActive(false);
            this.bq.gameObject.SetActive(false);
            GameObject explosion = (GameObject) Instantiate(this.prefebExplosion, this.transform.position, this.transform.rotation);
            Destroy(explosion, 3f);
        } 
    }

    public virtual void Main()
    {
    }

}
