namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// An entity that stands for a choice rather than a stored object (for example "None" in a list
    /// of definitions): it has only a name and a type, and its name is its ID.
    /// </summary>
    public class MockEntity : IEntity
    {
        public MockEntity(string name, string type)
        {
            Name = name;
            Type = type;
        }

        public string ID { get { return Name; } }

        public string Name { get; private set; }

        public string Type { get; private set; }

        public override string ToString() { return Name; }
    }
}
