/*
 * Internal enum with gapped values 2, 3 and 10; other integers cast to unnamed values.
 */
using System.Data.OleDb;
using System.ServiceModel;

using HxData.Model;
using IxdeTec;

namespace IxdeTec
{
    internal enum RecallVersion { 
        ConductorII = 2, 
        ConductorIII = 3,
        ConductorIIPlatecoil = 10 };
}
