/*
 * Contract for creating a licence and retrieving one by id, each yielding the server's licence or
 * null.
 */
using LicenceProtected.Models.Models;

namespace LicenceProtected.Services
{
    public interface ILicenseService
    {
        Task<ResponseLicenceModel?> InsertLicenseAsync(LicenceCreateDTO licenceCreate);
        Task<ResponseLicenceModel?> UpdateLicenseAsync(int id, string systemName);
    }
}
