// Small working replacement for the sniper kit's types that src/ uses: the player's bullet and what it hits.
using UnityEngine;

public class AS_Environment { }

public class AS_BulletHiter : MonoBehaviour
{
	public virtual void OnHit(RaycastHit hit, AS_Bullet bullet) { }
}

public class AS_Bullet : MonoBehaviour
{
	public float damage;

	// The gun: a bullet from a point along an aim, gone after 3 s if it meets nothing.
	public static GameObject Fire(Vector3 from, Vector3 aim, float damage, float speed = 300)
	{
		var g = new GameObject("bullet") { tag = "PlayerBullet" };
		g.transform.position = from;
		g.transform.rotation = Quaternion.LookRotation(aim);
		g.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.1f, 0.1f);
		g.AddComponent<Rigidbody>().velocity = aim.normalized * speed;
		g.AddComponent<AS_Bullet>().damage = damage;
		Destroy(g, 3);
		return g;
	}

	void OnCollisionEnter(Collision col)
	{
		var hiter = col.gameObject.GetComponent<AS_BulletHiter>();
		if (hiter) hiter.OnHit(new RaycastHit { point = transform.position, collider = col.collider }, this);
		col.collider.SendMessageUpwards("Damage", damage, SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
