import React from 'react';
import { RouteEnum } from '../../../route/RouteEnum';
import { DataList } from '../../DataList';

export const {{ClassName}}ListPage = () => {
  const columns = [
{{Content}}  ];

  return (
    <DataList
      title="RouteName.{{ClassName}}"
      api="api/{{RouteName}}/{{ClassName}}"
      addRoute={RouteEnum.{{RouteNameUpper}}_{{ClassNameUpper}}_ADD}
      editRoute={RouteEnum.{{RouteNameUpper}}_{{ClassNameUpper}}_EDIT}
      columns={columns}
    />
  );
};
