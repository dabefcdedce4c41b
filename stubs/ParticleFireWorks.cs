// Plain stand-in written for this project: the framework's particle fireworks are a renderer,
// which is not rebuilt. It draws nothing.
using RENNONEX.Core.Interfaces;
using RENNONEX.Core.Widgets;

namespace RENNONEX.Core.Particles
{
    public class ParticleFireWorks : Widget
    {
        public ParticleFireWorks(IWidgetManager manager, IWidget parent) : base(manager, parent)
        {
        }

        public void Start()
        {
        }

        public void Stop()
        {
        }
    }
}
