/*
 * Keeps one particle effect on the equipped weapon. The lazily found instance turns emission on
 * only for enchanted weapons, shapes the emitter to the weapon's mesh and parents itself under the
 * weapon.
 */
using UnityEngine;

public class MagicWeaponParticles : MonoBehaviour
{
    private static MagicWeaponParticles _instance;
    
    private ParticleSystem ps;

    public static MagicWeaponParticles Instance
    {                
       get
       {
           if (_instance == null) 
           {
               _instance = GameObject.FindObjectOfType<MagicWeaponParticles>();                
           }
           return _instance;
        }    
    }

    public void ChangeWeaponTo(Weapon w)
    {        
        // Caches the ParticleSystem on first use, so this can be called before any other setup.
        if (!ps)
        {
            ps = GetComponent<ParticleSystem>();
        }

        var emission = ps.emission;
        emission.enabled = w.isEnchanted;

        if (w.isEnchanted)
        {
            var weaponMesh = w.weaponObject.GetComponentInChildren<MeshFilter>();            

            // Falls back to the skinned mesh's sharedMesh for weapons without a MeshFilter child.
            var mesh = (!weaponMesh)
                ? w.weaponObject.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh
                : weaponMesh.mesh;

            var shape = ps.shape;
            shape.mesh = mesh;

            // To recalculate particles
            ps.Simulate(100);

            // A zeroed local transform makes the effect match the weapon's position, rotation and
            // scale.
            transform.SetParent(w.weaponObject.transform);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale =  Vector3.one;
        }

        // The object is toggled off and on for enchanted and plain weapons alike.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
