/*
 * Drives one wall piece: moves it each frame while playing, tracks a squared distance to the
 * player for sorting, and decides when a player contact kills. OnEnable resets its state for
 * pooled reuse; death needs a player contact, canKill set by the ActivateKillBound trigger, and no
 * live shield.
 */
using UnityEngine;

public class Wall : MonoBehaviour, System.IComparable<Wall> {

    /// <summary>
    /// Shared by all walls and found by tag on the first Awake.
    /// </summary>
    public static Transform player;

    public Vector3 movement;
    public float speed;
    public GameObject cube;
    public GameObject explosion;
    public Collider2D myCollider;

    [HideInInspector]
    public bool canKill;

    private float extraSpeed;

    [HideInInspector]
    public Transform rootObject;

    [HideInInspector]
    public bool collisionConfirmed;

    public bool shouldResetOwnRotation;

    [HideInInspector]
    public bool isVisible;
    [HideInInspector]
    public int approxDistToPlayer = 1000000000;

    public virtual void Awake() {

        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        myCollider = GetComponent<Collider2D>();

        rootObject = transform.root;

    }

    public virtual void OnEnable() {

        rootObject = transform.root;
        rootObject.parent = GameObject.FindGameObjectWithTag("WallHolder").transform;

        // When shouldResetOwnRotation is true only this piece is straightened; otherwise the whole
        // root object is.
        if (shouldResetOwnRotation) {
            transform.rotation = Quaternion.identity;
        } else {
            rootObject.rotation = Quaternion.identity;
        }

        cube.SetActive(true);
        explosion.SetActive(false);


        canKill = false;
        collisionConfirmed = false;

        // Soul 5 adds 3 to the speed used in Update.
        if (SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 5) {
            extraSpeed = 3.0f;
        } else {
            extraSpeed = 0;
        }

        isVisible = false;
        approxDistToPlayer = 1000000000;

        myCollider.enabled = true;

    }

    public virtual void Update() {

        if (GameController.state == "playing") {

            // Translate moves in local space, so movement follows the wall's own rotation.
            transform.Translate(movement * (speed + extraSpeed) * Time.deltaTime);

            // Squared distance truncated to int; a wall 3 and 4 units from the player on x and y
            // gets 25.
            approxDistToPlayer = (int)((transform.position.x - player.position.x) * (transform.position.x - player.position.x) + (transform.position.y - player.position.y) * (transform.position.y - player.position.y));

        } 

        // Runs in every state, so the kill check is made even when the wall is not moving.
        LateKillCheck();

    }

    public virtual void Explode() {

        cube.SetActive(false);
        explosion.SetActive(true);
        canKill = false;
        collisionConfirmed = false;
        myCollider.enabled = false;

    }

    public void Remove() {

        ObjectPool.instance.PoolObject(rootObject.gameObject);

    }

    public virtual void OnTriggerEnter2D(Collider2D other) {

        if (other.gameObject.CompareTag("Player") && canKill == true && Shield.isAlive == false) {
            
            collisionConfirmed = true;

        } else if (other.gameObject.CompareTag("ActivateKillBound") && cube.activeSelf) {

            canKill = true;
            isVisible = true;
        }

    }

    public virtual void OnTriggerExit2D(Collider2D other) {

        // Outside the playing state a confirmed contact is kept.
        if (other.gameObject.CompareTag("Player")) {

            if (GameController.state == "playing") {
                collisionConfirmed = false;
            }
                
        } else if (other.gameObject.CompareTag("ActivateKillBound")) {

            // Leaving the kill bound leaves canKill true and only clears isVisible.
            canKill = true;
            isVisible = false;

        }

    }

    public virtual void LateKillCheck() {

        if (collisionConfirmed == true && canKill == true && Shield.isAlive == false && GameController.state == "playing") {

            // Changing state starts the death sequence and stops this check from firing again on
            // later frames.
            Time.timeScale = 1;
            GameController.state = "deathAnimation";
            GameController.instance.playerController.anim.SetTrigger("Death");
            CameraShake.instance.ShakeCamera(0.1f, 1f, 1f);

        }

    }

    public int CompareTo(Wall other) {

        // Sorting walls with this puts the nearest first.
        return approxDistToPlayer.CompareTo(other.approxDistToPlayer);

    }

}
