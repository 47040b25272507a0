/*
 * Names the two HTTP request methods, GET and POST, as enum values.
 */
using System.Windows;

namespace JWebProtocols
{
    public enum HttpMethod
    {
        GET,
        POST,
    }
}
