using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class hitsoldier : AS_BulletHiter
{
    public GameObject Ragdoll_body;
    public GameObject blood_panel;

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        blood_panel.SetActive(false);
        // Ragdoll spawns at this soldier's position and rotation.
        Instantiate(Ragdoll_body, transform.position, transform.rotation);
       // One fewer enemy left in GameManager's count.
       GameManager.game_manager.Enemies = GameManager.game_manager.Enemies - 1f;
        Destroy(gameObject);
    }

}
