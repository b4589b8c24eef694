/*
 * Holds a Succeeded flag and an Exception in Ex.
 */
using System;

namespace KREG.Models.DTO
{
    public class DtoImportResult
    {
        public bool Succeeded { get; set; }
        public Exception Ex { get; set; }
    }
}
