// Stand-in for the character motor asset (CharacterMotor) that moves the first-person player:
// it keeps the velocity set on it and moves its object by it each frame.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 velocity;

    public void SetVelocity(Vector3 velocity) => this.velocity = velocity;

    void Update() => transform.position += velocity * Time.deltaTime;
}
