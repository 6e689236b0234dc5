/*
 * Drives a first-run view through a registration view that a subclass builds. Start has to store
 * the first-run view before ShowRegistrationView gets an OK result, because that result sets the
 * first-run view's DialogResult to OK.
 */
using System.Windows.Forms;
using CuteProxyClient.View;


namespace CuteProxyClient.Presenter
{
    public abstract class FirstRunViewPresenter
    {
        private IFirstRunView _firstRunView;

        public void Start(IFirstRunView firstRunView)
        {
            _firstRunView = firstRunView;
        }

        public abstract IRegistrationView CreateRegistrationView();

        public void ShowRegistrationView()
        {
            IRegistrationView view = CreateRegistrationView();

            DialogResult result = view.ShowView();

            if(result == DialogResult.OK)
            {
                _firstRunView.DialogResult = DialogResult.OK;
            }
        }
    }
}
