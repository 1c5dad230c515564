using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A ragdoll fighter: its parts take the hits, and at no health it dies and goes limp.
/// </summary>
public class Stickman : MonoBehaviour
{
    public Transform hip;
    public StickmanMovement movement;
    public List<StickmanPart> listStickmanPart;
    public int allyFlag;
    public bool isAlive = true;
    public float hitMultiplier = 1;
    public int maxHealth = 100;
    public int health;

    void Awake()
    {
        movement = GetComponent<StickmanMovement>();
        listStickmanPart = new List<StickmanPart>(GetComponentsInChildren<StickmanPart>());
        foreach (StickmanPart part in listStickmanPart)
        {
            part.stickman = this;
        }
        health = maxHealth;
    }

    void Start()
    {
        GameplayController.instance.players.Add(this);
    }

    public void TakeDamage(Stickman attacker, int damage, StickmanPart part)
    {
        if (!isAlive)
        {
            return;
        }
        health -= damage;
        if (health <= 0)
        {
            health = 0;
            // In endless mode a hit that would down the player opens the continue panel instead.
            if (attacker != null && GameplayController.instance.ShowContinue(this))
            {
                return;
            }
            isAlive = false;
            GetComponent<PartAnimationController>().StopAllAnims();
            GameplayController.instance.OnStickmanDown(this);
        }
    }

    public void Heal()
    {
        health = maxHealth;
        isAlive = true;
    }
}
