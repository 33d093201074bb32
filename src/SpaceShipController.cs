/*
 * Player ship that moves sideways on the Horizontal axis and fires a projectile with a sound on
 * Space. A heart count is redrawn every frame. An asteroid hit costs one heart and destroys the
 * asteroid; a heart pickup adds one. At zero the ship is destroyed, the game-over sound plays and
 * GameOver shows the UI and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SpaceShipController : MonoBehaviour
{   
    [SerializeField]
    private float speed=5f;
    public GameObject projectilePrefab;
    public Transform firePoint;
    public float spaceShipHeart = 3f;
    public TMP_Text heartText;
    public AudioSource audioSource;
    public AudioClip shootSound;
    public AudioClip gameOverSound;
    public GameObject gameOverUI;
    void Start()
    {
        heartText.text = spaceShipHeart.ToString();
        gameOverUI.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        SpaceShipMovement();
        heartText.text = spaceShipHeart.ToString();
    
    }
    private void SpaceShipMovement()
    {
        float horizontalMovement = Input.GetAxis("Horizontal");
        Vector3 movement = new Vector3(horizontalMovement, 0, 0);
        // Scaling by speed and deltaTime gives 5 units per second at full input whatever the frame
        // rate.
        transform.Translate(movement*speed*Time.deltaTime);
        if(Input.GetKeyDown(KeyCode.Space)){
            Shoot();
        }
    }
    private void Shoot()
    {
        Instantiate(projectilePrefab, firePoint.position, firePoint.rotation);
        audioSource.PlayOneShot(shootSound);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Asteroid"))
        {
            spaceShipHeart--;
            Destroy(other.gameObject);
            if (spaceShipHeart == 0)
            {
                heartText.text = spaceShipHeart.ToString();
                Destroy(gameObject);
                audioSource.PlayOneShot(gameOverSound);
                GameOver();
            }
        }
        if (other.gameObject.CompareTag("Heart"))
        {
            spaceShipHeart++;
            Destroy(other.gameObject);
        }
    }
    public void GameOver(){
        gameOverUI.SetActive(true);
        // A timeScale of 0 halts physics and WaitForSeconds coroutines until a Buttons handler
        // restores it to 1.
        Time.timeScale = 0f;
    }
}
