using UnityEngine;

/// <summary>
/// One shared instance; Start, Update and InitCallback have empty bodies.
/// </summary>
public class FacebookHelper : Singleton<FacebookHelper>
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void InitCallback()
    {
       
    }
}
