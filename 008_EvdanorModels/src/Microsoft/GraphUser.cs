/*
 * A minimal user record with id and mail. AccountEnabled is nullable and neither constructor sets
 * it, so it stays null until assigned.
 */
namespace Evdanor.Models.Microsoft
{
    public class GraphUser
    {
        public string Id { get; set; }

        public bool? AccountEnabled { get; set; }

        public string Mail { get; set; }

        public GraphUser()
        {
                
        }
        public GraphUser(string id, string mail)
        {
            Id = id;
            Mail = mail;
        }
    }
}
