namespace FENRIREL.JB.Models.Base
{
    /// <summary>
    /// Abstract base class for all objects
    /// </summary>
    public abstract class JBObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBObject"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        public JBObject(string id, string name, string description)
        {
            // The setters are private, so after construction only the protected Update can change
            // the name and description, and the ID never changes.
            this.ID = id;
            this.Name = name;
            this.Description = description;
        }

        /// <summary>
        /// Gets the Identifier of the object.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string ID { get; private set; }

        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the description of the object.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; private set; }

        /// <summary>
        /// Updates the name and description of the object.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="description">The description.</param>
        protected void Update(string itemName, string description)
        {
            // The ID is deliberately left untouched, so it stays a stable key for lookups.
            this.Name = itemName;
            this.Description = description;
        }
    }
}
