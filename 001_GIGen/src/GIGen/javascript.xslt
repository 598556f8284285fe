<?xml version="1.0" encoding="utf-8"?>
<!--
    GIGen's transform for /L javascript: the GIMachine (GIMachine.ToXML, nested GIMWordStates) into
    var <MachineName> = { Name: "...", States: [ state, ... ] };
    a state being { Name, Pattern, IsAcceptable, IsLiteral, IsCaseSensitive, NextStates: [ state, ... ] }
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" />
  <xsl:param name="MachineName" select="'oGIMachine'" />

  <xsl:template match="/GIMachine">
    <xsl:text>var </xsl:text>
    <xsl:value-of select="$MachineName" />
    <xsl:text> = { Name: </xsl:text>
    <xsl:call-template name="string">
      <xsl:with-param name="text" select="Name" />
    </xsl:call-template>
    <xsl:text>, States: [</xsl:text>
    <xsl:apply-templates select="GIMWordState" />
    <xsl:text>] };&#10;</xsl:text>
  </xsl:template>

  <xsl:template match="GIMWordState">
    <xsl:if test="position() &gt; 1">,</xsl:if>
    <xsl:text>&#10;</xsl:text>
    <xsl:for-each select="ancestor-or-self::GIMWordState">
      <xsl:text>    </xsl:text>
    </xsl:for-each>
    <xsl:text>{ Name: </xsl:text>
    <xsl:call-template name="string">
      <xsl:with-param name="text" select="Name" />
    </xsl:call-template>
    <xsl:text>, Pattern: </xsl:text>
    <xsl:call-template name="string">
      <xsl:with-param name="text" select="Pattern" />
    </xsl:call-template>
    <xsl:value-of select="concat(', IsAcceptable: ', IsAcceptable, ', IsLiteral: ', IsLiteral,
                                 ', IsCaseSensitive: ', IsCaseSensitive, ', NextStates: [')" />
    <xsl:apply-templates select="GIMWordState" />
    <xsl:text>] }</xsl:text>
  </xsl:template>

  <!-- A JavaScript string literal: backslashes and quotes escaped. -->
  <xsl:template name="string">
    <xsl:param name="text" />
    <xsl:variable name="backslashes">
      <xsl:call-template name="replace">
        <xsl:with-param name="text" select="$text" />
        <xsl:with-param name="from" select="'\'" />
      </xsl:call-template>
    </xsl:variable>
    <xsl:text>"</xsl:text>
    <xsl:call-template name="replace">
      <xsl:with-param name="text" select="$backslashes" />
      <xsl:with-param name="from" select="'&quot;'" />
    </xsl:call-template>
    <xsl:text>"</xsl:text>
  </xsl:template>

  <xsl:template name="replace">
    <xsl:param name="text" />
    <xsl:param name="from" />
    <xsl:choose>
      <xsl:when test="contains($text, $from)">
        <xsl:value-of select="concat(substring-before($text, $from), '\', $from)" />
        <xsl:call-template name="replace">
          <xsl:with-param name="text" select="substring-after($text, $from)" />
          <xsl:with-param name="from" select="$from" />
        </xsl:call-template>
      </xsl:when>
      <xsl:otherwise>
        <xsl:value-of select="$text" />
      </xsl:otherwise>
    </xsl:choose>
  </xsl:template>
</xsl:stylesheet>
