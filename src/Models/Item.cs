/*
 * Entity classes for the Items and Users sets of myDatabaseEntities. Key marks IID and UID as
 * primary keys, and UserRepository matches Password exactly as stored.
 */
using System.ComponentModel.DataAnnotations;

namespace MvcApplication2.Models
{
    public class Item
    {
        [Key]
        public int IID { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class User
    {
        [Key]
        public int UID { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public bool IsAdmin { get; set; }
    }
}
