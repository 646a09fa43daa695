/*
 * Adds the alert-rule placeholders (rule name, property, minimum and maximum values, required
 * success count) on top of the shared ones, running the base replacements first. Because
 * PublicFormat is overridden, both titles and bodies get them, and MonitorAlertUnit must be
 * assigned before formatting.
 */
using System;

namespace draribex.InternetMonitor.AlertContexts
{
    public abstract class AlertContextCompare : AlertContext
    {

        protected override string PublicFormat(string ntitle)
        {
            string aValue = base.PublicFormat(ntitle);
            aValue = aValue.Replace("{MonitorAlertName}", MonitorAlertUnit.MonitorAlertName);
            aValue = aValue.Replace("{MAPropertyName}", MonitorAlertUnit.PropertyName);
            aValue = aValue.Replace("{MAAlertValueMin}", MonitorAlertUnit.AlertValueMin);
            aValue = aValue.Replace("{MAAlertValueMax}", MonitorAlertUnit.AlertValueMax);
            aValue = aValue.Replace("{MAAlertSuccessTimes}", MonitorAlertUnit.AlertSuccessTimes.ToString());
            return aValue;
        }

    }
}
