/*
 * Drives the player. Each frame it moves the body from raw axis input, feeds the animator, shows
 * the coin total and redraws the heart row, two points per heart, sending "death" to the flowchart
 * while HP is zero or less. Other scripts change health through TakeDamage, Heal and HpUP. Coins
 * arrive through trigger contact with tagged pickups, which are destroyed on collection.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using Fungus;
public class Player : MonoBehaviour
{

    //сил
    [Header("Статы")]
        [SerializeField]
        private float speed;//сила игрока 
        private Rigidbody2D rb;
        private Vector2 _moveInput;
        public Animator animator;

    //храниха
    [Header("ХП")]
        public int HP;
        public int NumberOfHB;
        public Image[] lives;
        public Sprite fullLive;
        public Sprite emptyLive;
        public Sprite halfLive;

        bool IsDead;
        public Flowchart flowchart;

        /// <summary>
        /// Static, so one count is shared by all Player instances and keeps its value across scene
        /// loads; items raises it.
        /// </summary>
        public static int collectedAmount;

    //бабло
    [Header("Бабло")]
        public int value;
        public int bablo;
        public Text babloinfo;

    //звуки
    [Header("Звуки")]
    public AudioSource death;
    public AudioSource coin1;
    public AudioSource coin5;
    public AudioSource coin10;
    public AudioSource coinrand;


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        //сил
        _moveInput.x = Input.GetAxisRaw("Horizontal");
        _moveInput.y = Input.GetAxisRaw("Vertical");
        // For keys, each raw axis is -1, 0 or 1, so a diagonal input has magnitude about 1.41;
        // with speed 5 a straight step over a 0.02 s frame covers 0.1 units.
        rb.MovePosition(rb.position + _moveInput * speed * Time.deltaTime);

        //бабло
        babloinfo.text = " "  + bablo.ToString(); 

        

        
        //храниих
        
        animator.SetFloat("horiz", _moveInput.x);
        animator.SetFloat("vert", _moveInput.y);
        animator.SetFloat("speed", _moveInput.magnitude);



        for (int x = 0; x < lives.Length; x++)
        {
            // The cap sits inside the loop, so HP is trimmed to twice the heart count only when
            // lives has at least one entry, and a larger Heal is cut back on the next frame.
            if (HP > NumberOfHB * 2)
            {
                HP = NumberOfHB * 2;
            }

            if (x * 2 < HP - 1)
            {
                lives[x].sprite = fullLive;
            }
            else if (x * 2 == HP - 1)
            {
                lives[x].sprite = halfLive;
            }
            else { lives[x].sprite = emptyLive; }


            if (x < NumberOfHB)
            {
                lives[x].enabled = true;
            }

            else { lives[x].enabled = false; }

        }
        






        if (HP <= 0)
        {
            {
                IsDead = true;
                flowchart.SendFungusMessage("death");
            }
        }
    }

    //храним
    public void TakeDamage(int damageVal)
    {
        HP -= damageVal;
    }

    public void Heal(int HealVal)
    {
        HP += HealVal;
    }

    public void HpUP(int HpUpVal)
    {
        NumberOfHB += HpUpVal;
    }
    
    //money
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The tag checks are separate ifs, each adding its own amount, playing its own sound and
        // destroying the pickup.
        if (other.CompareTag("bablo"))
        {
            bablo += 1;
            coin1.Play();
            Destroy(other.gameObject);
        }

        if (other.CompareTag("bablo5"))
        {
            bablo += 5;
            coin5.Play();
            Destroy(other.gameObject);
        }

        if (other.CompareTag("bablo10"))
        {
            bablo += 10;
            coin10.Play();
            Destroy(other.gameObject);
        }

        if (other.CompareTag("babloRD"))
        {
            bablo += Random.Range(55, 0);
            coinrand.Play();
            Destroy(other.gameObject);
        }


    }




}
