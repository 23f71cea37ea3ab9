/*
 * On start, activates the muffins, brownies and kupCakes objects once the player's level reaches
 * 10, 26 and 41 respectively; at level 26, for example, muffins and brownies show. It only ever
 * turns objects on, so below those levels they keep whatever state they started in.
 */
using UnityEngine;

public class DisableMachineItemsController : MonoBehaviour
{
    private const int MUFFIN_UNLOCK_LEVEL = 10;
    private const int BROWNIE_UNLOCK_LEVEL = 26;
    private const int KUPCAKES_UNLOCK_LEVEL = 41;

    [SerializeField]
    private GameObject muffins;

    [SerializeField]
    private GameObject brownies;

    [SerializeField]
    private GameObject kupCakes;

    void Start()
    {
        if (GameStateManager.Instance().User.Level >= MUFFIN_UNLOCK_LEVEL)
        {
            muffins.SetActive(true);
        }
        if (GameStateManager.Instance().User.Level >= BROWNIE_UNLOCK_LEVEL)
        {
            brownies.SetActive(true);
        }
        if (GameStateManager.Instance().User.Level >= KUPCAKES_UNLOCK_LEVEL)
        {
            kupCakes.SetActive(true);
        }
    }
}
