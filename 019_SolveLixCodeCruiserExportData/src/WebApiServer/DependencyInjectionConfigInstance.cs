/*
 * Describes one dependency-injection registration: an instance type plus a list of the names it is
 * registered under. GetRegistrations returns those names first, sorted unless sorting was turned
 * off, and the instance type last. GetRegistration joins the same sequence with ", ". The static
 * factories build the three shapes that are used: repository, external-source repository, and
 * file-storage resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.ExternalSourceDataObjects;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WebApiServer
{
    public class DependencyInjectionConfigInstance
    {
        /// <summary>
        /// When false, the names keep the order in which they were given.
        /// </summary>
        private readonly bool _sort;
        private readonly string[] _interfaces;


        public static DependencyInjectionConfigInstance GetRepository(ICodeObject dataObject)
        {
            // Example: the code name "Customer" gives "ICustomerRepository, CustomerRepository".
            return new DependencyInjectionConfigInstance(
                $"{dataObject.CodeName}Repository",
                new string[] {
                    $"I{dataObject.CodeName}Repository"
                });
        }
        public static DependencyInjectionConfigInstance GetExternalSourceRepository(IDataTypeManager typeManager, ExternalSourceDataObject dataObject)
        {
            // With sort set to false, the order is: key type code name, object code name,
            // repository interface. For example, key type "int" and object "Order" give "int,
            // Order, IOrderRepository, OrderRepository".
            return new DependencyInjectionConfigInstance(
                $"{dataObject.CodeName}Repository",
                new string[] {
                    dataObject.KeyDataType.GetCodeName(typeManager),
                    dataObject.CodeName,
                    $"I{dataObject.CodeName}Repository"
                },
                false);
        }


        public static DependencyInjectionConfigInstance GetFileStorageSaveOptionsResolver(ICodeObject dataObject)
        {
            // With no interface names, the registration is only the instance type, such as
            // "OrderFileStorageSaveOptionsResolver".
            return new DependencyInjectionConfigInstance(
                $"{dataObject.CodeName}FileStorageSaveOptionsResolver",
                Array.Empty<string>());
        }



        public DependencyInjectionConfigInstance(string instanceType, string[] interfaces, bool sort = true)
        {
            _sort = sort;
            // A null array is treated as empty, so GetRegistrations always returns at least the
            // instance type.
            _interfaces = interfaces ?? Array.Empty<string>();

            InstanceType = instanceType;
        }


        public string InstanceType { get; set; }

        public string GetRegistration()
        {
            return string.Join(", ", GetRegistrations());
        }

        public IEnumerable<string> GetRegistrations()
        {
            // Sorting uses the default string comparer and only reorders the interface names; the
            // instance type is never included in the sort.
            IEnumerable<string> registrations = _sort ? _interfaces.OrderBy(x => x) : _interfaces;

            foreach(string interfaceValue in registrations)
                yield return interfaceValue;

            // The instance type always comes after every interface name.
            yield return InstanceType;
        }
    }
}
