using UnityEngine;

//Classe use to create AmbianceSettings, serializable to be accessed trough inspector
[System.Serializable]
public class AmbianceSettings
{
    public Color skyColor;
    public Color equatorColor;
    public Color groundColor;
    public Color fogColor;
    public Color directionalLightColor;
    /// <summary>
    /// No Range attribute, so the inspector accepts any value, even negatives.
    /// </summary>
    public float directionalLightIntensity;
    public Material skyBox;
    public GameObject dustParticle;
}
