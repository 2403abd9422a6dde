using System;
using System.Windows.Forms;

namespace SharpSetup.WinForms.Base
{
    /// <summary>
    /// A one-way binding: the control shows function(source value), and nothing is written back to
    /// the source, whose value the function does not give back.
    /// </summary>
    public class FunctionBinding<TIn, TOut> : Binding
    {
        readonly Func<TIn, TOut> function;

        public FunctionBinding(string propertyName, object dataSource, string dataMember, Func<TIn, TOut> function)
            : base(propertyName, dataSource, dataMember, true, DataSourceUpdateMode.Never)
        {
            this.function = function;
        }

        protected override void OnFormat(ConvertEventArgs cevent)
        {
            base.OnFormat(cevent);
            if (cevent.Value is TIn)
            {
                cevent.Value = function((TIn)cevent.Value);
            }
        }
    }
}
