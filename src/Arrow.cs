using BayatGames.SaveGameFree;
using UnityEngine;
using Fungus;
using DG.Tweening;
using UnityEngine.Playables;

public class Arrow : MonoBehaviour
{
    public float _damage = 1;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Arrow::OnCollisionEnter : " + collision.transform.name);
        // Sticks to whatever it hits and stops moving. Damage goes up the hierarchy, and having no
        // receiver is allowed.
        transform.parent = collision.transform;
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        collision.transform.SendMessageUpwards("Damage", _damage, SendMessageOptions.DontRequireReceiver);
    }
}
