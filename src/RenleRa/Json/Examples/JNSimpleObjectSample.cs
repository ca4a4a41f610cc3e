/*
 * Serializes a populated model to JSON with Newtonsoft, deserializes it back into a new instance,
 * and logs the list count from that copy. The log shows 4 when IntList survives the round trip.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace RenleRa.Json.Examples
{
    public class JNSimpleObjectSample
    {
        public void Sample()
        {
            JNSimpleObjectModel model = new JNSimpleObjectModel
            {
                IntValue = 5,
                FloatValue = 4.98f,
                StringValue = "Simple Object",
                IntList = new List<int> { 4, 7, 25, 34 },
                ObjectType = JNObjectType.BaseClass
            };

            string obj = JsonConvert.SerializeObject(model);

            JNSimpleObjectModel obj2 = JsonConvert.DeserializeObject<JNSimpleObjectModel>(obj);

            Debug.Log(obj2.IntList.Count);
        }
    }
}
