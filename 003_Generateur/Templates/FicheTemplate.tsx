import React from 'react';
import { RouteEnum } from '../../../route/RouteEnum';
import { DataForm } from '../../DataForm';

export const {{ClassName}}AddEditPage = () => {
  return (
    <DataForm
      title="RouteName.{{ClassName}}"
      api="api/{{RouteName}}/{{ClassName}}"
      backRoute={RouteEnum.{{RouteNameUpper}}_{{ClassNameUpper}}}
    >
{{Content}}    </DataForm>
  );
};
