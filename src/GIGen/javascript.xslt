<?xml version="1.0" encoding="utf-8"?>
<!--
    The JavaScript transform of GIGen (/L javascript) and of GIVisualEditor (JavaScript.xslt beside its exe).
    Both give  var <MachineName> = { Name: "...", States: [ state, ... ] };  a state being
    { Name, Pattern, IsAcceptable, IsLiteral, IsCaseSensitive, NextStates: [ state, ... ] }.
    GIGen's GIMachine (GIMachine.ToXML) nests its states; the editor's GIVisualMachine (DirectedGraph.ToXML)
    lists its nodes and the edges between them, which may make cycles: its states are declared first and
    joined after, and the machine's States are the start states.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="text" />
  <xsl:param name="MachineName" select="'oGIMachine'" />

  <xsl:template match="/GIMachine">
    <xsl:value-of select="concat('var ', $MachineName, ' = { Name: ')" />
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
    <xsl:call-template name="state" />
    <xsl:apply-templates select="GIMWordState" />
    <xsl:text>] }</xsl:text>
  </xsl:template>

  <xsl:template match="/GIVisualMachine">
    <xsl:value-of select="concat('var ', $MachineName, ' = (function () {&#10;    var states = [')" />
    <xsl:for-each select="Nodes/Node">
      <xsl:if test="position() &gt; 1">,</xsl:if>
      <xsl:text>&#10;        </xsl:text>
      <xsl:call-template name="state" />
      <xsl:text>] }</xsl:text>
    </xsl:for-each>
    <xsl:text>];&#10;</xsl:text>
    <xsl:for-each select="Edges/Edge">
      <xsl:value-of select="concat('    states[', FromNode, '].NextStates.push(states[', ToNode, ']);&#10;')" />
    </xsl:for-each>
    <xsl:text>    return { Name: </xsl:text>
    <xsl:call-template name="string">
      <xsl:with-param name="text" select="$MachineName" />
    </xsl:call-template>
    <xsl:text>, States: [</xsl:text>
    <xsl:for-each select="Nodes/Node[IsStartState = 'true']">
      <xsl:if test="position() &gt; 1">, </xsl:if>
      <xsl:value-of select="concat('states[', count(preceding-sibling::Node), ']')" />
    </xsl:for-each>
    <xsl:text>] };&#10;})();&#10;</xsl:text>
  </xsl:template>

  <!-- A state, up to the opening of its NextStates. -->
  <xsl:template name="state">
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
