using UnityEngine;
using FENRIREL.JB.Utils;

/// <summary>
/// Gives the animal facts shown in the inventory.
/// </summary>
public class AnimalFactsManager : Singleton<AnimalFactsManager>
{
    /// <summary>
    /// One of the facts, in the current language.
    /// </summary>
    public string GetRandomFact()
    {
        string key = JBConstants.ANIMAL_FACTS[Random.Range(0, JBConstants.ANIMAL_FACTS.Length)];
        return Singleton<LanguageManager>.Instance.GetTextValue(key);
    }
}
