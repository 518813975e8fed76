using UnityEngine;

/// <summary>
/// Serializable so it can be stored and set in the inspector.
/// </summary>
[System.Serializable]    //NECESSAIRE A LENREGISTREMENT DES CHOIX DU JOUEUR
public class Dessert    // TYPE DE DESSERT
{
    public TYPE Type;       // DONUTS OU COOKIES
    public TOPPING Topping;     // GLARCAGE SUCRE
    public FLAVOUR Flavour;     // GOUT CHOCHOLAT, VANILLE OU FRAISE
    public Material MaterialFlavour;

    /// <summary>
    /// COUNT and INVALID follow the real values, so loops over real values stop at COUNT.
    /// </summary>
    public enum TYPE
    {
        DONUT,
        COOKIE,
        COUNT,
        INVALID
    }

    public enum TOPPING     // tuile en sucre
    {
        NONE,
        SPRINKLES,   // 1 couleur
        COUNT,
        INVALID
    }

    public enum FLAVOUR
    {
        NONE,
        CHOCOLATE,
        STRAWBERRY,
        MINT,
        COUNT,
        INVALID
    }

    /// <summary>
    /// Every flavour, and any other value, currently returns opaque white.
    /// </summary>
    public static Color GetFlavourColor(FLAVOUR flavour)
    {
        switch (flavour)
        {
            case FLAVOUR.NONE: return Color.white;
            case FLAVOUR.CHOCOLATE: return Color.white;
            case FLAVOUR.STRAWBERRY: return Color.white;
            case FLAVOUR.MINT: return Color.white;
        }
        return Color.white;
    }
            
}
