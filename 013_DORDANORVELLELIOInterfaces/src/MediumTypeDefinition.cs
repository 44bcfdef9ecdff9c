using DORDANOR.VELLELIO.Interfaces.Exceptions;

namespace DORDANOR.VELLELIO.Interfaces
{
    /// <summary>
    /// defines a medium 
    /// </summary>
    public class MediumTypeDefinition
    {
        /// <summary>
        /// All fields are readonly, so a definition cannot change after it is built.
        /// </summary>
        private readonly MediumType _type;
        private readonly string _name;
        private readonly string _id;
        private readonly MediumVendor _vendor;

        /// <summary>
        /// Type of this instance of <see cref="MediumTypeDefinition"/> as enum <see cref="MediumType"/>
        /// </summary>
        public MediumType Type { get { return _type; } }
        /// <summary>
        /// Name of the medium
        /// </summary>
        public string Name { get { return _name; } }
        /// <summary>
        /// Vendor of the medium as enum <see cref="MediumVendor"/>
        /// </summary>
        public MediumVendor Vendor { get { return _vendor; } }
        /// <summary>
        /// Unique string to address the medium, <seealso cref="MediumType"/> and <seealso cref="MediumVendor"/>
        /// </summary>
        public string Id { get { return _id; } }
        /// <summary>
        /// Parametric constructor to define a medium
        /// </summary>
        /// <param name="name">Name of given medium</param>
        /// <param name="id">Unique string to address the medium, must be unique across own instance</param>
        /// <param name="vendor">Vendor of a medium as enum</param>
        /// <param name="type"> Refer to <see cref="MediumType"/> definition</param>
        public MediumTypeDefinition(string name, string id, MediumVendor vendor, MediumType type)
        {
            // Uniqueness of the id is not enforced here; callers must keep ids distinct.
            _name = name;
            _id = id;
            _vendor = vendor;
            _type = type;
        }
    }
}
