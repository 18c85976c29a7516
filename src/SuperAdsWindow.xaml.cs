/*
 * Shows an AdsData's content in a window that closes when that ad raises Closed. The close button
 * calls adsData.Close rather than closing the window directly. Onclosed unsubscribes before
 * closing, so the handler stops listening to that ad.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Microsoft.Expression.Interactivity;
using Microsoft.Expression.Interactivity.Core;
using static Drabera.Logic.AdsManager;

namespace Drabera
{
    public partial class SuperAdsWindow
    {
        private AdsData adsData;

        public SuperAdsWindow()
        {
            this.InitializeComponent();
        }

        public void SetAds(AdsData adsData)
        {
            this.adsData = adsData;
            // Clearing Child first detaches any previous content before the new element is
            // attached.
            this.AdsContent.Child = null;
            this.AdsContent.Child = this.adsData.Content;
            this.adsData.Closed += Onclosed;
        }

        private void Onclosed(object sender, EventArgs e)
        {
            (sender as AdsData).Closed -= Onclosed;
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.adsData.Close();
        }
    }
}
