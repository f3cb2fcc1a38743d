<?xml version="1.0"?>
<!-- Stand-in for Silverlight's XAML build step: writes the partial class of one .xaml file, with the
	 root element's base type, a field for each x:Name and InitializeComponent. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform" xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml">
	<xsl:output method="text" />
	<xsl:param name="name" />
	<xsl:param name="uri" />
	<xsl:template match="/*">using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Telerik.Windows.Controls.Map;

namespace <xsl:value-of select="substring( @x:Class, 1, string-length( @x:Class ) - string-length( $name ) - 1 )" />
{
	partial class <xsl:value-of select="$name" /> : <xsl:value-of select="local-name()" />
	{
<xsl:for-each select="//*[@x:Name]">		internal <xsl:value-of select="concat( local-name(), ' ', @x:Name )" />;
</xsl:for-each>
		public void InitializeComponent()
		{
			Application.LoadComponent( this, new Uri( "<xsl:value-of select="$uri" />", UriKind.Relative ) );
<xsl:for-each select="//*[@x:Name]"><xsl:value-of select="concat( '&#9;&#9;&#9;', @x:Name, ' = ( ', local-name(), ' )FindName( &quot;', @x:Name, '&quot; );&#10;' )" /></xsl:for-each>		}
	}
}
</xsl:template>
</xsl:stylesheet>
