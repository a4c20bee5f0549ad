/*
 * Keeps a shadow sprite 0.2 units below an attached entity. Attach subscribes to the entity's
 * onDestroy event, so the shadow destroys itself along with its entity.
 */
using UnityEngine;

public class ShadowObject : MonoBehaviour {
    public EntityObject entityObject;

    void Start() {
        
    }

    // Update is called once per frame
    void Update () {
        // Before Attach is called, the shadow stays where it is.
        if (entityObject == null) {
            return;
        }

        transform.position = entityObject.gameObject.transform.position - new Vector3(0, 0.2f);
    }

    public void Attach(EntityObject _entityObject){
        entityObject = _entityObject;
        entityObject.onDestroy.AddListener(DestroyEvent);
    }

    public void DestroyEvent(WorldEvent worldEvent) {
        gameObject.SetActive(false);
        Destroy(gameObject);
        Destroy(this);
    }
}
