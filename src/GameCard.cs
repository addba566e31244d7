/*
 * Asset holding one game's display data (name, description, type, call-to-action text, logo, image
 * and tags), created from the Assets menu as GameCard.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "GameCard")]
public class GameCard : ScriptableObject
{
    public string gameName;
    public string description;
    public string type;
    public string cta;
    public Sprite gameLogo;
    public Sprite gameImage;
    public List<string> tags;
}
