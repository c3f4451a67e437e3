/*
 * Each frame, moves toward its target at speed units per second and calls the overridable Attack
 * while within range. If the target is gone, it destroys itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour { // script for all projectiles
	
	public int attack;
	public float range;
	public float speed;
	public Unit target;

	public virtual void Start(){ }

	public virtual void Update(){
        if (target == null){
        	Die();
        }
        else{
        	transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
        	if (TargetInRange()){
	            Attack();
	        }
        }
    }

    public virtual void Attack(){}

    public void Freeze(){
    	speed = 0f;
    }

    public bool TargetInRange(){
		return Vector3.Distance(target.transform.position, transform.position) <= range;
	}

	public virtual void Die(){
		Destroy(gameObject);
	}

}
