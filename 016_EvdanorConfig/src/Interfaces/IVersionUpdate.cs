/*
 * Contract for updating an XML config file asynchronously, with progress reported through a
 * settable event handler.
 */
using System;
using System.Threading.Tasks;
using Evdanor.Config.Configuration;

namespace Evdanor.Config.Interfaces
{
    public interface IVersionUpdate
    {
        EventHandler<UpdateProcessEventArgs> UpdateProcessProgress { get; set; }

        Task<bool> UpdateXml(string xmlConfigFile);
    }
}
