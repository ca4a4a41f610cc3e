/*
 * Pairs an attribute type with a float value, fixed after construction; player stats and wallet
 * values are passed around in this form.
 */
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Misc
{
    public class JBAttribute
    {
        public JBAttribute(JBAttributeType attributeType, float attributeValue)
        {
            this.AttributeValue = attributeValue;
            this.AttributeType = attributeType;
        }

        public float AttributeValue { get; private set;}

        public JBAttributeType AttributeType { get; private set;}
    }
}
