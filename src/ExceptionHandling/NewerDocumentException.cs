/*
 * Signals a workbook reported as newer by the migration check; AddPage shows its message to the
 * user.
 */
using System;

namespace RalteTra.src.ExceptionHandling
{
    internal class NewerDocumentException : Exception
    {
        public NewerDocumentException(string message) : base(message)
        {
        }
    }
}
