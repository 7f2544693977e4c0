using System.Collections.Generic;
using UnityEngine;


namespace Prime31
{
  public class Localytics
  {
    private static AndroidJavaObject _plugin;
    

    static Localytics()
    {
      if (Application.platform != RuntimePlatform.Android)
        return;

      #if UNITY_ANDROID
      using( var pluginClass = new AndroidJavaClass( "com.prime31.LocalyticsPlugin" ) )
        _plugin = pluginClass.CallStatic<AndroidJavaObject>( "instance" );
      #endif
    }


    /// <summary>
    /// initializes the Localytics engine. We get the key off of resources.getString(R.string.live_localytics_key) if thisJustForApiCompatibility is null
    /// on Android
    /// </summary>
    /// <param name="thisJustForApiCompatibility">Key.</param>
    public static void init( string thisJustForApiCompatibility = null )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "init" );
    }


    /// <summary>
    /// allows calling Localytics.setCustomDimension
    /// </summary>
    /// <param name="dimension">Dimension.</param>
    /// <param name="value">Value.</param>
    public static void setCustomDimension( int dimension, string value )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "setCustomDimension", dimension, value );
    }


    /// <summary>
    /// allows sending a startSession directly to Localytics. This should not be used in production but can
    /// prove to be useful for testing
    /// </summary>
    public static void startSession()
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "startSession" );
    }
    

    /// <summary>
    /// enables or disables Localytics logging
    /// </summary>
    /// <param name="shouldEnable">If set to <c>true</c> should enable.</param>
    public static void setLoggingEnabled( bool shouldEnable )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "setLoggingEnabled", shouldEnable );
    }


    /// <summary>
    /// sets the customer id for the calling user
    /// </summary>
    /// <param name="customerId">Customer identifier.</param>
    public static void setCustomerId( string customerId )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "setCustomerId", customerId );
    }
    

    /// <summary>
    /// sets a key/value pair you wish to send with Localytics analytics
    /// </summary>
    /// <param name="identifier">Identifier.</param>
    /// <param name="value">Value.</param>
    public static void setValueForIdentifier( string identifier, string value )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "setValueForIdentifier", identifier, value );
    }


    /// <summary>
    /// tags an event on Localytics
    /// </summary>
    /// <param name="eventName">Event name.</param>
    public static void tagEvent( string eventName )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "tagEvent", eventName );
    }


    /// <summary>
    /// tags an event with attributes
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="attributes">Attributes.</param>
    public static void tagEventWithAttributes( string eventName, Dictionary<string,string> attributes )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      #if UNITY_ANDROID
      if( attributes == null )
      {
        tagEvent( eventName );
        return;
      }

      _plugin.Call( "tagEventWithAttributes", eventName, attributes.toJson() );
      #endif
    }


    /// <summary>
    /// tags an event with attributes and increases the sessions customer value
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="attributes">Attributes.</param>
    /// <param name="customerValueIncrease">Customer value increase. Must be a whole number.</param>
    public static void tagEventWithAttributesAndCustomerValue( string eventName, Dictionary<string,string> attributes, long customerValueIncrease )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      #if UNITY_ANDROID
      if( attributes == null )
      {
        tagEvent( eventName );
        return;
      }

      _plugin.Call( "tagEventWithAttributesAndCustomerValue", eventName, attributes.toJson(), customerValueIncrease );
      #endif
    }


    /// <summary>
    /// tag screen for screenflow analytics
    /// </summary>
    /// <param name="screenName">Screen name.</param>
    public static void tagScreen( string screenName )
    {
      if( Application.platform != RuntimePlatform.Android )
        return;

      _plugin.Call( "tagScreen", screenName );
    }
  }
}
