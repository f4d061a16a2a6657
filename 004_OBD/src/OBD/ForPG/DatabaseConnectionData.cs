/*
 * Defines a choice between two connection kinds and the host, port, database and credentials for
 * one connection.
 */
namespace DataBaseApp
{
    public enum DataBaseConnectionType { POSTGRES = 0, COMCLIENT };

    public struct DatabaseConnectionData
    {
        public string host;
        public int port;
        public string database;
        public string user;
        public string password;
    }
}
