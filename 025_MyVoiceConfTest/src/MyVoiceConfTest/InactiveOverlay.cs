using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyVoiceConfTest
{
    /// <summary>
    /// A grey cover over the controls of a channel window that is switched off. It leaves the
    /// on/off button and the close button uncovered, so the channel can be switched on again.
    /// </summary>
    public class InactiveOverlay
    {
        private readonly ChannelForm m_Channel;
        private readonly Panel m_Cover;

        public InactiveOverlay(ChannelForm channel)
        {
            m_Channel = channel;
            m_Cover = new Panel();
            m_Cover.BackColor = Color.FromArgb(200, 200, 200);
            m_Cover.Visible = false;
            m_Cover.Name = "inactiveOverlay";
        }

        public void Show()
        {
            if (m_Channel.IsDisposed)
                return;

            Panel background = m_Channel.channelFormBackgroundPanel;
            if (m_Cover.Parent != background)
                background.Controls.Add(m_Cover);

            // Covers the attendee list and the speak button, the parts that do nothing while the
            // channel is off.
            Rectangle list = m_Channel.channelFormAttendeesListView.Bounds;
            Rectangle speak = m_Channel.channelFormSpeakOnOffButton.Bounds;
            m_Cover.Bounds = Rectangle.Union(list, speak);
            m_Cover.Visible = true;
            m_Cover.BringToFront();
        }

        public void Hide()
        {
            if (!m_Cover.IsDisposed)
                m_Cover.Visible = false;
        }
    }
}
