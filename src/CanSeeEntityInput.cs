/*
 * Outputs 1 when a 2D raycast of length 3 along the bot's facing hits any collider but the bot's
 * own, and 0 otherwise.
 */
using UnityEngine;
using mattmc3.dotmore.Collections.Generic;

public class CanSeeEntityInput : InputNeuron {
   
	public CanSeeEntityInput(string id) : base(id) { }

	public override void Evaluate () {

        _lastValue = 0;

        // Without a body the value stays 0.
        if (bot.entity.rigidbody2D == null) {
            return;
        }

        //Plus or minus the direction
        Vector2 newVector = new Vector2(1, 0);
        // The unit x vector turned by the body's rotation gives the facing direction.
        newVector = newVector.Rotate( bot.entity.rigidbody2D.rotation);

        //Check if we can see any tiles
        // The ray starts inside the bot's own collider, which is left out while it is cast.
        bot.entity.boxCollider.enabled = false;
        RaycastHit2D hit = Physics2D.Raycast(bot.entity.transform.position, newVector, 3);
        bot.entity.boxCollider.enabled = true;
        if (hit.collider == null) {
            return;
        }

        _lastValue = 1;
	}

    public override NNetData.NeuronData ToData() {
        NNetData.NeuronData neuronData = base.ToData ();
        return neuronData;
    }
}
