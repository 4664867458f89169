/*
 * Declares the handler signature for events that carry an ActionEventArgs payload.
 */
using DpuProxyLayerWCF.Entity;
using RentaRo.CommonValues;
using RentaRo.Extension.base64;
using System.Windows.Forms;

namespace DalveRen
{
    public delegate void ActionEventHandler(object sender, ActionEventArgs e);
}
