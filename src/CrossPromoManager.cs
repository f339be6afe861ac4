/*
 * Keeps one shared list of cross-promo assets and a current index into it, reached through static
 * methods on the first instance to wake. Awake picks a random start index, GetNextPromo advances
 * it with wraparound, and GetPromo(int) clamps any index to the list's ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class CrossPromoManager : MonoBehaviour
{
    public static CrossPromoManager instance;

    private int CurrentPromo;

    [SerializeField]
    private List<CrossPromoObject> CrossPromos = new List<CrossPromoObject>();

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
            if(CrossPromos.Count == 0)
            {
                Debug.LogError("No Assigned Promos");
            }
            Debug.LogWarning("!rand - Non Gameplay Random Use!");
            // Integer Random.Range excludes the upper bound, so with 3 promos the start index is
            // 0, 1 or 2.
            CurrentPromo = Random.Range(0, CrossPromos.Count);
        }
        else
        {
            // Destroys only this duplicate component, not its GameObject.
            Destroy(this);
        }
    }

    public static CrossPromoObject GetPromo()
    {
        return instance.CrossPromos[instance.CurrentPromo];
    }

    public static CrossPromoObject GetPromo(int _i)
    {
        if(_i<0)
        {
            return instance.CrossPromos[0];
        }

        if(_i >= instance.CrossPromos.Count)
        {
            return instance.CrossPromos[instance.CrossPromos.Count - 1];
        }

        return instance.CrossPromos[_i];
    }

    private void IncrementCurrentPromo()
    {
        CurrentPromo++;
        CurrentPromo = CurrentPromo % instance.CrossPromos.Count;
    }

    public static CrossPromoObject GetNextPromo()
    {
        instance.IncrementCurrentPromo();
        return instance.CrossPromos[instance.CurrentPromo];
    }
}
