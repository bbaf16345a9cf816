using UnityEngine;

// Screen that UIManager only holds and shows.
public class UI_CharacterEnchant : MonoBehaviour
{
}
