using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Weapon indices are fixed: 0 none, 1 MG, 2 shotgun, 3 rocket, 4 flame. Names and meshes fill
/// exactly indices 0–4, so anzahlWaffen must be 5.
/// </summary>
public class Gun : MonoBehaviour
{
    public Text currentWeaponText;
    public Text currentAmmo;
    public int startAmmo;
    public int startWaffe;
    public int anzahlWaffen;
    public Transform weaponWithout;
    public Transform weaponMG;
    public Transform weaponShot;
    public Transform weaponRocket;
    public Transform weaponFlame;

    private GameObject[] weaponMeshs;
    private Transform currentWeaponMesh;
    private ParticleSystem ps;
    private int currentWeapon;
    private int[] ammo;
    private int[] ammoUsagePerSec;
    private int[] shootingRate;
    private float ammoStack;
    private string[] weaponNames;
    private Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();
        ps = GetComponent<ParticleSystem>();
        
        //set all arrays to the number of weapons there are
        currentWeapon = startWaffe;
        ammo = new int[anzahlWaffen];
        ammoUsagePerSec= new int[anzahlWaffen];
        shootingRate = new int[anzahlWaffen];
        for (int i = 0; i < anzahlWaffen; i++)
        {
            // Only the start weapon gets startAmmo. The others start with 100, use 3 ammo per
            // second when streaming, and have rate 5.
            if (i == startWaffe)
            {
                ammo[i] = startAmmo;  
            }
            else
            {
                ammo[i] = 100;
            }
            ammoUsagePerSec[i] = 3;
            shootingRate[i] = 5;
        }
        //makes the machinegun 2 times faster
        shootingRate[1] *= 2;
        ammoStack = 0;
        
        //make array of weapon meshs
        weaponNames= new string[anzahlWaffen];
        weaponNames[0] = "ohne Waffe";
        weaponNames[1] = "MG";
        weaponNames[2] = "Shotgun";
        weaponNames[3] = "Rocket";
        weaponNames[4] = "Flame";

        //get the meshs from the prefabs
        weaponMeshs = new GameObject[]
        {
            this.weaponWithout.gameObject,
            this.weaponMG.gameObject,
            this.weaponShot.gameObject,
            this.weaponRocket.gameObject,
            this.weaponFlame.gameObject
        };

        // disable the emission and turn on the weapon
        var emission = ps.emission;
        // Emission starts off while the system keeps playing. A shot then only changes the rate or
        // the bursts.
        emission.rateOverTimeMultiplier = 0f;
        particleStop();
        ps.Play();
        displayWeapon(true);
    }

    void Update()
    {
       
        //change weapons with the controller buttons
        if (Input.GetKeyDown(KeyCode.Joystick1Button5))
        {
            // Stop the emission and hide the mesh before the index changes, since both act on
            // currentWeapon.
            particleStop();
            displayWeapon(false);
            currentWeapon += 1;
            if (currentWeapon >= anzahlWaffen)
            {
                currentWeapon = 0;
            }

            // Drops fractional usage so it does not carry over to the next weapon.
            ammoStack = 0;
            displayWeapon(true);

        }else if (Input.GetKeyDown(KeyCode.Joystick1Button4))
        {
            // change the current weapon decrementing, and set weaponmesh
            particleStop();
            displayWeapon(false);
            currentWeapon -= 1;
            if (currentWeapon < 0)
            {
                currentWeapon = anzahlWaffen-1;
            }

            ammoStack = 0;
            displayWeapon(true);
            
        }

        // set ammo and weapon displays
        setCurrentWeaponAmmoText();


        //shoot with key
        if (Input.GetKeyDown(KeyCode.Joystick1Button0) && ammo[currentWeapon] > 0)
        {

            //get emisson handle
            var emission = ps.emission;

            // turns on emission according to firing rate if machinegun
            if (currentWeapon == 1)
            {
                // The MG emits 10 particles per second while held. Ammo is charged in the hold
                // block below.
                emission.rateOverTimeMultiplier = shootingRate[currentWeapon];
            }

            // turns on emission according to firing rate if shotgun, bursts just tapping
            else if (currentWeapon == 2)
            {
                // Shotgun: one burst of 15 particles at 0.5 s. Rewinding time to 0 replays it, and
                // each tap costs 5 ammo.
                emission.SetBursts(new ParticleSystem.Burst[]
                {
                    new ParticleSystem.Burst(0.5f, shootingRate[currentWeapon] * 3)
                });
                ps.time = 0;
                ammo[currentWeapon] = Mathf.Max(0, ammo[currentWeapon] - shootingRate[currentWeapon]);
            }
            // shoot rocket if rocket
            else if (currentWeapon == 3)
            {
                // The rocket mesh must carry ShootRocket. Each shot costs 10 ammo.
                weaponMeshs[currentWeapon].GetComponent<ShootRocket>().shoot();
                ammo[currentWeapon] = Mathf.Max(0, ammo[currentWeapon] - 10);
            }
            // continous stream
            else if (currentWeapon == 4)
            {
                // Duration can only be set while the system is stopped with no live particles, so
                // the stop clears them. The flame fires three bursts of 20 within 0.1 s.
                ps.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
                var main = ps.main;
                main.duration = 0.2f;
                main.startLifetime = 1f;
                emission.SetBursts(new ParticleSystem.Burst[]
                {
                    new ParticleSystem.Burst(0.0f, 20),
                    new ParticleSystem.Burst(0.05f, 20),
                    new ParticleSystem.Burst(0.1f, 20)
                });
                ps.Play();
                

            }
            // Fires on every press that has ammo, for every weapon including index 0.
            anim.SetTrigger("shooting");
        }

        //stream while holding the button, if machinegun or flamethrower, and there is still ammo
        if (Input.GetKey(KeyCode.Joystick1Button0) && ammo[currentWeapon] > 0)
        {
            // ammoStack accrues 3 per second. Reaching 1 costs one ammo and discards any excess,
            // so roughly one ammo every third of a second.
            if (currentWeapon == 1 || currentWeapon == 4)
            {
                ammoStack += ammoUsagePerSec[currentWeapon]* Time.deltaTime;
                if (ammoStack >= 1f)
                {
                    ammo[currentWeapon] -= 1;
                    ammoStack = 0;
                }
            }
        }

        // disable stream if let go or no more ammo; the shotgun's burst stays until it has fired at 0.5 s
        else if (currentWeapon == 2 ? ps.time >= 0.5f : (Input.GetKeyUp(KeyCode.Joystick1Button0) || ammo[currentWeapon]<=0))
        {
            particleStop();
        }


    }

    void setCurrentWeaponAmmoText()
    {
        currentWeaponText.text = "Weapon: " + weaponNames[currentWeapon];
        currentAmmo.text = "Ammo: " + ammo[currentWeapon];
    }

    /// <summary>
    /// Only MG, shotgun and flame change emission. Rocket and no weapon have nothing to stop.
    /// </summary>
    void particleStop()
    {
        //get emisson handle
        var emission = ps.emission;

        if (currentWeapon == 1)
        {
            emission.rateOverTimeMultiplier = 0;
        }

        else if (currentWeapon == 2)
        {
            //no bursts, just tap for shotgun
            emission.SetBursts(new ParticleSystem.Burst[0]);
        }else if (currentWeapon == 4)
        {
            // Restores the flame's idle settings: duration 5, lifetime 5, no bursts. The system is
            // restarted so later shots only change bursts.
            ps.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            var main = ps.main;
            main.duration = 5f;
            main.startLifetime = 5f;
            emission.SetBursts(new ParticleSystem.Burst[0]);
            ps.Play();
        }
    }

    //togle display of weapon
    void displayWeapon(bool active)
    {
        weaponMeshs[currentWeapon].SetActive(active);
    }

    /// <summary>
    /// Adds to the currently selected weapon. The overload below takes an index, which must be in
    /// 0..anzahlWaffen-1.
    /// </summary>
    public void giveAmmo(int amount)
    {
        ammo[currentWeapon] += amount;
    }

    public void giveAmmo(int amount, int w)
    {
        ammo[w] += amount;
    }
}
